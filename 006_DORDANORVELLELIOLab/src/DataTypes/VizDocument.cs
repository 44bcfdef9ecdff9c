/*
 * Represents a loaded document as the root node of a tree of visualization types, bound to a
 * FileBinding whose hash becomes the node ID. A default reference element is stored as a relative
 * pathname and resolved into an element lazily. Grouping and ungrouping rebuild that pathname from
 * the resolved element, so the reference survives the renaming they cause. Subsystem nodes are
 * created on demand from short text descriptors, and listed elements can be moved under them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// VizTypeDocument class.
    /// </summary>
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2101:MethodMustNotUseHungarianNotation", Justification = "Reviewed.")]
    public class VizDocument : VizTypeNode
    {
        private VizTypeSingle _defaultReference;
        /// <summary>
        /// Never null, because the setter turns null into an empty string; resolution starts from
        /// this relative path.
        /// </summary>
        private string _referenceValuePath = string.Empty;

        public VizDocument()
        {
            RegisterTag(DocumentTag);
        }

        public static string GetIDFromFullName(string fileName)
        {
            return VizPersistentData.Data.GetIdFromFullName(fileName);
        }

        public static string GetIDFromFullNameOld(string fileName)
        {
            return new FileInfo(fileName).Name;
        }

        public static string GetNameFromFullName(string fileName)
        {
            return VizPersistentData.GetNameFromFullName(fileName);
        }

        /// <summary>
        /// The document's ID is taken from the binding's hash, so two documents bound to data with
        /// the same hash get the same ID.
        /// </summary>
        public void SetDataSource(FileBinding fileBinding)
        {
            DataSource = fileBinding;
            ID = fileBinding.Hash;
        }

        public FileBinding DataSource { get; set; }

        public string ReferenceValuePath
        {
            get { return _referenceValuePath; }
            set { _referenceValuePath = value ?? string.Empty; }
        }

        public override string PathnameFromDoc
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Resolved on first read and cached; a path that resolves to nothing or to a non-single
        /// element leaves the field null, so every later read retries the lookup.
        /// </summary>
        public override VizTypeSingle DefaultReference
        {
            get
            {
                if (_defaultReference == null)
                    ResolveDefaultReference();
                return _defaultReference;
            }
        }

        /// <summary>
        /// Raises a recursive property-changed notification on every resolution, even when the
        /// result is null or unchanged.
        /// </summary>
        private void ResolveDefaultReference()
        {
            _defaultReference = GetVizTypeByPathname(_referenceValuePath) as VizTypeSingle;
            OnPropertyChangedRecursive(DefaultReferenceTag);
        }

        /// <summary>
        /// Compares exact runtime types, so a subclass of VizDocument does not match a VizDocument.
        /// </summary>
        internal override bool Matches(VizTypeBase element)
        {
            return GetType() == element.GetType();
        }

        /// <summary>
        /// The source must have exactly this runtime type or InvalidOperationException is thrown
        /// before anything changes. The path is copied and re-resolved before the base refresh
        /// runs, and DataSource must be set because it is refreshed last.
        /// </summary>
        public override void Refresh(VizTypeBase source)
        {
            if (source.GetType() == GetType())
            {
                ReferenceValuePath = ((VizDocument)source).ReferenceValuePath;
                ResolveDefaultReference();
            }
            else
            {
                throw new InvalidOperationException();
            }
            base.Refresh(source);
            DataSource.Refresh();
        }

        #region Subsystems

        /// <summary>
        /// The reference is resolved before regrouping so the element object is held while IDs and
        /// pathnames change.
        /// </summary>
        public override void GroupComponents()
        {
            if (_defaultReference == null)
                ResolveDefaultReference();
            base.GroupComponents();
            //ID-s may jump before groupping, and after the renaming, only the default reference constains updated IDs
            if (_defaultReference != null)
            {
                // Strips the root prefix, this document's ID and a backslash from the element's
                // new logical path to get a document-relative path again; for example
                // "<prefix><ID>\A\B" becomes "A\B".
                ReferenceValuePath = _defaultReference.PathnameLogical.Replace(RootNamePrefix + ID + @"\", string.Empty);
            }
        }

        public override bool UngroupComponents()
        {
            var result = base.UngroupComponents();
            //ID-s jump before groupping, and after the renaming, only the default reference constains updated IDs
            if (_defaultReference != null)
            {
                ReferenceValuePath = _defaultReference.PathnameLogical.Replace(RootNamePrefix + ID + @"\", string.Empty);
            }
            return result;
        }

        /// <summary>
        /// Takes over the other document's identity: its ID from the other data source's hash, the
        /// data source itself and its name.
        /// </summary>
        public void RenameTo(VizDocument document)
        {
            ID = document.DataSource.Hash;
            DataSource = document.DataSource;
            Name = document.Name;
        }

        /// <summary>
        /// Parses descriptors such as "3:Engine" into ID "3" and name "Engine", and "3.Engine" into
        /// ID "SUBSYSTEM3" and name "Engine". "3:Engine.Pump" keeps the rest whole as the name
        /// "Engine.Pump". A lone "5" gives "SUBSYSTEM5" as both ID and name, and an empty string
        /// falls back to SubsystemTag for both.
        /// </summary>
        public VizTypeNode GetSubsystemNode(string subSystemData)
        {
            var splitTokens = subSystemData.Split(new[] { ".", ":" }, StringSplitOptions.RemoveEmptyEntries);

            var SSID = SubsystemTag;

            if (splitTokens.Length > 0)
            {
                if (subSystemData.Contains(":"))
                    SSID = splitTokens[0];
                else
                    SSID = "SUBSYSTEM" + splitTokens[0];
            }

            string subSystemName;
            if (splitTokens.Length > 1)
            {
                // Leading separators are trimmed, the first token is cut off, and then the
                // separator after it is trimmed, so everything after the first token remains as
                // the name.
                subSystemName = subSystemData.TrimStart('.', ':');
                subSystemName = subSystemName.Substring(splitTokens[0].Length);
                subSystemName = subSystemName.TrimStart('.', ':');
            }
            else
            {
                subSystemName = SSID;
            }

            return GetSubsystemNode(SSID, subSystemName);
        }

        /// <summary>
        /// Returns the existing node for the ID when there is one; the name is used only when a new
        /// node is created.
        /// </summary>
        private VizTypeNode GetSubsystemNode(string subSystemID, string subSystemName)
        {
            if (!Nodes.ContainsKey(subSystemID))
            {
                VizTypeNode node = new VizTypeSubsystem(subSystemID, subSystemName);
                AddNode(node);
            }

            return (VizTypeNode)Nodes[subSystemID];
        }

        /// <summary>
        /// Each listed pathname must resolve to an element, because the result is used without a
        /// null check. Each element is detached from its current place before being added under the
        /// subsystem.
        /// </summary>
        public void CreateSubsystems(List<VizTypeSubsystem.SubSystemInfo> usedSubsystems)
        {
            foreach (var subsystemInfo in usedSubsystems)
            {
                var subsystemNode = GetSubsystemNode(subsystemInfo.ID, subsystemInfo.Name);

                foreach (var node in subsystemInfo.Nodes)
                {
                    var vizType = GetVizTypeByPathname(node);
                    vizType.RemoveFromTree();
                    subsystemNode.AddNode(vizType);
                }
            }
        }

        #endregion
    }
}
