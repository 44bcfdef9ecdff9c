using System.Collections.Specialized;
using System.ComponentModel;
using DORDANOR.VELLELIO.Lab.DataTypes;
using Dordanor.Multilingual;
using Visualizer.Tools;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public abstract partial class VizTypeBase : IDataSeriesTexts, IDisposable
    {
        /// <summary>
        /// Joins names in LongName and PathnameLogical; a root gets RootNamePrefix instead, e.g. a
        /// child "B" of root "A" has LongName "\\A\B".
        /// </summary>
        public const string NameSeparator = "\\";
        public const string RootNamePrefix = "\\\\";
        public const string TranslateDataTag = "TRANSLATE";
        public const string ComponentTag = "Component";
        public const string DocumentTag = "Source Document";
        public const string GroupTag = "Group";
        public const string SubsystemTag = "Subsystem";
        public const string DisplayAsValueTag = "DisplayAsValue";
        public const string PartsTag = "Parts";
        public const string DefaultReferenceTag = "DefaultReference";
        public const string SimulationStepsId = "OPNumber";

        #region Construction

        /// <summary>
        /// Name and Symbol start as empty strings, so string operations on them never meet null
        /// before they are set.
        /// </summary>
        internal VizTypeBase() { Create(); }
        internal VizTypeBase(VizTypeBase parent) { Create(); Parent = parent; }
        private void Create()
        {
            Name = String.Empty;
            Symbol = String.Empty;
        }

        #endregion

        public event StructureChangeNotification Removing;

        private List<string> _tags;

        public abstract void PropagateChanges(bool p);

        public abstract bool HasElementsOfType<T>();

        public string OutputPosition { get; set; }

        public string Translation { get; set; }

        public UnitCategoryAttributes UnitCategoryAttributes { get; set; }

        public bool IsCategorical
        {
            get { return !HasTimeSteps(); }
        }

        /// <summary>
        /// Returns this <see cref="VizTypeBase"/> or its closest parent node tagged with the specified tag.
        /// </summary>
        /// <param name="tag">Tag for which to look for on this node and on its parent nodes.</param>
        /// <returns>This node or its closest parent node. <b>null</b> if neither this node nor a parent node is tagged with <paramref name="tag"/>.</returns>
        public VizTypeBase TryGetTaggedNode(string tag)
        {
            if (HasTag(tag))
                return this;
            return TryGetTaggedParent(tag);
        }

        /// <summary>
        /// Returns a parent <see cref="VizTypeBase"/> of this node tagged with the specified tag.
        /// </summary>
        /// <param name="tag">Tag for which to look for on this node's parent nodes.</param>
        /// <returns>A parent node of this instance tagged with <paramref name="tag"/> or <b>null</b> if no parent node is tagged with <paramref name="tag"/>.</returns>
        public VizTypeBase TryGetTaggedParent(string tag)
        {
            for (VizTypeBase node = Parent; node != null; node = node.Parent)
                if (node.HasTag(tag))
                    return node;
            return null;
        }

        /// <summary>
        /// Registers a tag with this node. It can be later tested for this tag using <see cref="HasTag"/>.
        /// </summary>
        /// <param name="tag">
        /// Arbitrary tag name. This node cannot have the same tag twice, but with different nodes
        /// in the same document.
        /// </param>
        public void RegisterTag(string tag)
        {
            // The tag list is created on first registration; HasTag treats a missing list as
            // having no tags.
            if (_tags == null) _tags = new List<string>();
            // Registering the same tag twice on one node throws; different nodes may carry the
            // same tag.
            if (_tags.Contains(tag)) throw new ArgumentException("Tag [" + tag + "] already registered");
            _tags.Add(tag);
        }

        /// <summary>
        /// Unregisters a tag previously registered with <see cref="RegisterTag"/>.
        /// </summary>
        /// <param name="tag">Tag to unregister. Must have been registered before.</param>
        public void UnRegisterTag(string tag)
        {
            // Throws NullReferenceException rather than ArgumentException if no tag was ever
            // registered on this node.
            if(_tags.Contains(tag))
                _tags.Remove(tag);
            else
                throw new ArgumentException("Tag [" + tag + "] not found");
        }

        /// <summary>
        /// Test this node whether it has been previously registered with <see cref="RegisterTag"/>.
        /// </summary>
        /// <param name="tag">Arbitrary tag name, empty string works also.</param>
        /// <returns><b>false</b> if not registered, and <b>true</b> if it has been registered.</returns>
        public bool HasTag(string tag)
        {
            return _tags != null && _tags.Contains(tag);
        }

        /// <summary>
        /// <para>Pathname in the document that may be used for searching.</para>
        /// <para>
        /// Combines its own path plus the pathnames of all its parents.
        /// Allows for effectively seaching values without having explicit
        /// filters (DataChannels).
        /// </para>
        /// </summary>
        public virtual string PathnameFromDoc
        {
            get
            {
                // IDs are concatenated with no separator, so the result is only usable for
                // searching, not for splitting back into parts.
                return (Parent != null ? Parent.PathnameFromDoc : "") + ID;
            }
        }

        /// <summary>
        /// Unique pathname that identifies this node across all loaded documents.
        /// </summary>
        public string PathnameLogical
        {
            get
            {
                // Uses ID, unlike LongName which uses Name, so the path does not change with
                // localized names.
                var parentPath = Parent == null ? RootNamePrefix : Parent.PathnameLogical + NameSeparator;
                return parentPath + ID;
            }
        }

        /// <summary>
        /// Returns the <see cref="ComponentPrefix"/> of the closest parent tagged with <see cref="ComponentTag"/> that has a non-empty prefix.
        /// </summary>
        public virtual string ComponentPrefix
        {
            get
            {
                // Starts at the parent and reads each ancestor's own ComponentPrefix, which may
                // itself walk further up unless overridden.
                for (var p = Parent; p != null; p = p.Parent)
                {
                    var id = p.ComponentPrefix;
                    if (!String.IsNullOrEmpty(id) && p.HasTag(ComponentTag)) return id;
                }
                return null;
            }
        }

        /// <summary>
        /// Full name including parent names.
        /// </summary>
        public string LongName
        {
            get
            {
                // A node whose ID is "Dynamic node" adds no segment of its own and takes its
                // parent's LongName.
                return Parent != null
                    ? (ID == "Dynamic node" ? Parent.LongName : Parent.LongName + NameSeparator + Name)
                    : RootNamePrefix + Name;
            }
        }

        internal virtual bool Matches(VizTypeBase element)
        {
            // Two nodes match only when their runtime types and IDs are both equal; Name is
            // ignored.
            return GetType() == element.GetType() && ID == element.ID;
        }

        /// <summary>
        /// <para>Invariant symbol that may be used as identifier of the node for lookup purposes.</para>
        /// </summary>
        /// <remarks>
        /// For instance, localizes the Dashboards-Settings to its labels and maps them back when saving.
        /// </remarks>
        public virtual string ID { get; set; }


        public string Name { get; set; }

        public virtual string ComponentId
        {
            get
            {
                var comp = TryGetTaggedParent(ComponentTag);
                return null == comp ? string.Empty : comp.ComponentId;
            }
        }

        public virtual string ComponentComment
        {
            get
            {
                var comp = TryGetTaggedParent(ComponentTag);
                return null == comp ? string.Empty : comp.ComponentComment;
            }
        }

        public string RootName
        {
            get
            {
                var root = GetRoot();
                return null == root ? "" : root.Name;
            }
        }

        public List<KeyValuePair<string, List<string>>> Parents
        {
            get
            {
                var list = new List<KeyValuePair<string, List<string>>>();
                for (var curParent = Parent; curParent != null; curParent = curParent.Parent)
                {
                    // Hands out the parent's own tag list, not a copy; it is null for a parent
                    // without tags.
                    list.Add(new KeyValuePair<string, List<string>>(curParent.Name, curParent._tags));
                }
                return list;
            }
        }

        private VizTypeBase GetRoot()
        {
            var result = this;
            while (result.Parent != null)
                result = result.Parent;
            return result;
        }



        /// <summary>
        /// Symbol of this data element
        /// </summary>
        /// <remarks>
        /// If it is not the base-unit, a conversion will be required.
        /// the conversion-script, as given in the document, can be found here.
        /// </remarks>
        public string Symbol { get; set; }

        /// <summary>
        /// Parent node of this instance. References to all parents of the parent can be followed as well.
        /// </summary>
        public VizTypeBase Parent { get; set; }

        public TVizType GetVizTypeByPathname<TVizType>(string name) where TVizType : VizTypeBase
        {
            return GetVizTypeByPathname(name) as TVizType;
        }

        public abstract VizTypeBase GetVizTypeByPathname(string name);

        public virtual void Refresh(VizTypeBase source) { }

        internal virtual List<VizTypeBase> CompareAndGetExcessive(VizTypeBase source, List<VizTypeBase> list)
        {
            if (list == null) list = new List<VizTypeBase>();
            if (!Matches(source))
                list.Add(this);
            return list;
        }

        public virtual List<VizTypeBase> GetAllRecursively(List<VizTypeBase> list)
        {
            if (list == null)
                list = new List<VizTypeBase>();
            list.Add(this);
            return list;
        }

        public virtual VizTypeSingle DefaultReference
        {
            get{ return Parent == null ? null : Parent.DefaultReference; }
        }

        public bool HasTimeSteps()
        {
            // Counts as time-based when the default reference's unit is "s" or its unit category
            // belongs to the "Time" group.
            var timeSet = DefaultReference != null &&
                          DefaultReference.Unit != null && DefaultReference.Unit.Value != null &&
                          (DefaultReference.Unit.Value.Equals(@"s") ||
                          (DefaultReference.UnitCategory != null &&
                           DefaultReference.UnitCategory.Group == UnitManager.Manager.Groups["Time"]));
            return timeSet;
        }


        public double GetTimeForStep(int step)
        {
            // Throws NullReferenceException before the range check if there is no default
            // reference or it has no OrigValue.
            if (step < 0 || step >= DefaultReference.OrigValue.Count)
                throw new ArgumentException(
                    @"Step must be in the range [0, " + (DefaultReference.OrigValue.Count - 1) + @"], was: " + step,
                    "step");
            // With the range check above, the clamping below never changes step.
            double referenceValue = 0;
            if ((DefaultReference != null) && (DefaultReference.OrigValue != null) &&
                (DefaultReference.OrigValue.Count > 0))
            {
                if (step < 0)
                {
                    step = 0;
                }
                if (step > DefaultReference.OrigValue.Count)
                {
                    step = DefaultReference.OrigValue.Count;
                }
                referenceValue = Convert.ToDouble(DefaultReference.OrigValue[step]);
            }
            return referenceValue;
        }

        public void RemoveFromTree()
        {
            if (Parent != null)
            {
                // Listeners hear of the removal before the parent drops the child, so they still
                // see the node in place.
                Removing?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, this));
                Parent.RemoveChild(this);
            }
            else
                throw new InvalidOperationException();
        }

        /// <summary>
        /// Only container types override this; removing from a leaf parent throws.
        /// </summary>
        protected virtual void RemoveChild(VizTypeBase vizTypeBase)
        {
            throw new InvalidOperationException();
        }
    }

    public abstract partial class VizTypeBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void OnPropertyChangedRecursive(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }

    public abstract partial class VizTypeBase
    {

        #region Serialization

        protected string GetDepthAsCsv()
        {
            var prefix = String.Empty;
            // One tab per ancestor, e.g. a node two levels below the root gets "\t\t".
            for (var node = Parent; node != null; node = node.Parent)
                prefix += "\t";
            return prefix;
        }

        public virtual void AppendAsCSVString(StringBuilder sb)
        {
            string result = GetDepthAsCsv();
            result += Name;
            sb.Append(result);
        }

        public override string ToString()
        {
            return LongName;
        }

        #endregion

        public virtual void Dispose()
        {
            Parent = null;
            Parents.Clear();
        }

        public virtual IEnumerator<VizTypeBase> GetDepthFirstEnumerator()
        {
            yield return this;
        }

        /// <summary>
        /// Checks whether a <see cref="VizTypeBase"/> node is a part of a component. Components can have parts (not subsystem parts).
        /// </summary>
        public virtual bool IsPart()
        {
            return TryGetTaggedParent(PartsTag) != null;
        }

        /// <summary>
        /// <para>Comparer for sorting virtual data tables.</para>
        /// <para>This comparer should be defined in a language-independent manner (it compares storage ID's, not the localized output names).</para>
        /// </summary>
        /// <param name="item1">The first table to compare</param>
        /// <param name="item2">The second table to compare</param>
        /// <returns>-1, 0 or 1</returns>
        public static int CompareVizTypesForSorting(VizTypeBase item1, VizTypeBase item2)
        {
            // A subsystem is ranked against a non-subsystem as if its ID were "SUBSYSTEM", so the
            // comparison stays language-independent.
            if (item1 is VizTypeSubsystem && !(item2 is VizTypeSubsystem))
            {
                return PublicResources.ResolveAndCompareIDs("SUBSYSTEM", item2.ID);
            }

            if (item2 is VizTypeSubsystem && !(item1 is VizTypeSubsystem))
            {
                return PublicResources.ResolveAndCompareIDs(item1.ID, "SUBSYSTEM");
            }

            if (item1 is VizTypeSubsystem)
            {
                // Two subsystems are ordered by Name, ordinal and case-sensitive.
                return String.Compare(item1.Name, item2.Name, StringComparison.Ordinal);
            }

            var outputPosition1IsNotNullOrEmpty = !String.IsNullOrEmpty(item1.OutputPosition);
            var outputPosition2IsNotNullOrEmpty = !String.IsNullOrEmpty(item2.OutputPosition);
            // Output positions are used only when both are set; each must parse as an integer or
            // Convert.ToInt32 throws.
            if (outputPosition1IsNotNullOrEmpty && outputPosition2IsNotNullOrEmpty)
            {
                var int1 =  Convert.ToInt32(item1.OutputPosition);
                var int2 = Convert.ToInt32(item2.OutputPosition);
                if (int1 < int2) return -1;
                return int1 == int2 ? 0 : 1;
            }

            // Mixed or missing output positions fall back to comparing IDs.
            return PublicResources.ResolveAndCompareIDs(item1.ID, item2.ID);
        }
    }
}
