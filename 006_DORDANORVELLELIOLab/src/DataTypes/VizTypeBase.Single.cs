using System;
using Dordanor.Multilingual;
using Visualizer.Tools;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;

    public abstract class VizTypeSingle : VizType
    {
        public abstract bool HasValidContent { get; }
        public abstract void ResetBindings();
        public abstract void AddValue(object val);
        public abstract void CompleteIterations(int maxNumberOfIterations);

        #region Construction

        // ReSharper disable once UnusedMember.Global Because the constructor is used by explicitly defined type-derivatives.
        internal VizTypeSingle(){}

        internal VizTypeSingle(VizTypeArray parent) : base(parent){}

        #endregion

        public override void Dispose()
        {
            base.Dispose();
            // Unhooks the handler before clearing, otherwise Clear would raise it and put the
            // default reference back.
            ReferenceTypes.CollectionChanged -= ReferenceTypes_CollectionChanged;
            foreach (var refType in ReferenceTypes)
                refType.Dispose();
            ReferenceTypes.Clear();
        }

        /// <summary>
        /// Evaluated data values after any filter and additional definitions. Values may change as further columns are added to this table
        /// or when defining different conversion units (Value dependents on Unit).
        /// </summary>
        public IBindingListWithCourier Value { get; set; }


        /// <summary>
        /// The values in the current document at the previous evaluation stage, still unconverted to some output value.
        /// Data processing will take place here only.
        /// </summary>
        public IBindingListWithCourier OrigValue { get; set; }

        protected bool IsValueNull
        {
            get { return Value == null; }
        }

        /// <summary>
        /// All visualized types that reference this VizTypeSingle instance's <see cref="Value"/>.
        /// </summary>
        public ObservableCollection<VizTypeSingle> ReferenceTypes
        {
            get
            {
                // Created lazily; the default reference, if any, is always the first entry.
                if (_referenceTypes == null)
                {
                    _referenceTypes = new ObservableCollection<VizTypeSingle>();
                    _referenceTypes.CollectionChanged += ReferenceTypes_CollectionChanged;
                    // ReSharper disable once VirtualMemberCallInContructor Virtual member is implemented in all derived classes.
                    VizTypeSingle reference = DefaultReference;
                    if (reference != null)
                        _referenceTypes.Add(reference);
                }
                return _referenceTypes;
            }
        }

        private void ReferenceTypes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Replace any elements removed from the reference types
            if (e.Action != NotifyCollectionChangedAction.Add)
            {
                // ReSharper disable once VirtualMemberCallInContructor Virtual member is implemented in all derived classes.
                VizTypeSingle reference = DefaultReference;
                // The default reference is put back after any change other than an add, so
                // removing or resetting cannot drop it for good.
                if (reference != null && !_referenceTypes.Contains(reference))
                    _referenceTypes.Add(reference);
            }
        }

        public virtual bool IsValidValue(object value)
        {
            return true;
        }

        private ObservableCollection<VizTypeSingle> _referenceTypes;

        public void AssignUnitCategory()
        {
            // Lookup order: own ID, then the ID of the nearest node tagged DisplayAsValue, then a
            // dimensionless or unitless category.
            var cat = UnitManager.GetUnitCategoryById(this, ID);
            if (cat == null)
            {
                var displayValueParent = TryGetTaggedNode(DisplayAsValueTag);
                if (displayValueParent != null)
                {
                    cat = UnitManager.GetUnitCategoryById(this, displayValueParent.ID);
                    if (cat == null)
                    {
                        if (Unit != null && UnitManager.IsSymbolFromDimensionLessCateogry(OrigUnit))
                        {
                            // Parts and indexed IDs such as "x[2]" take their category from the
                            // parent's ID.
                            var parentId = IsPart() || ID.Contains('[') || ID.Contains('[') ? Parent.ID : ID;
                            cat = UnitManager.GetDimensionLessCategory(OrigUnit, parentId);
                        }
                        else
                        {
                            cat = UnitManager.UnitLessCategory;
                        }
                    }
                }
                else
                {
                    cat = UnitManager.UnitLessCategory;
                }
            }
            UnitCategory = cat;
        }

        /// <summary>
        /// Assings a unit of unit category by a separated unit (yield by the delkvs hint)
        /// </summary>
        /// <param name="displayUnit">comes from the displayHint in delkvs</param>
        public virtual void AssignSeparatedUnitCategory(string displayUnit)
        {
            if (!String.IsNullOrEmpty(displayUnit))
            {
                var unitGroup = UnitManager.GetUnitGroupById(IsPart() || ID.Contains('[') || ID.Contains('[') ? Parent.ID : ID);
                if (unitGroup != null)
                {
                    // The category ID joins the display unit and this node's ID, e.g. "bar_p1".
                    var unitCategory = new UnitCategory(displayUnit + "_" + ID, unitGroup);

                    // A display unit not found in the group falls back to the group's default
                    // unit.
                    var displayUnitValue =
                    unitGroup.SuitableUnits.FirstOrDefault(unit => unit.DisplayName == displayUnit) ??
                    (Unit)unitGroup.DefaultUnit;

                    var existingUnitCategory = UnitManager.GetUnitCategoryById(this, ID);
                    // Attributes of the category already registered for this ID are carried over
                    // to the new one.
                    if (existingUnitCategory != null)
                        existingUnitCategory.Attributes.ForEach(cat => unitCategory.Attributes.Add(cat));

                    UnitCategory = unitCategory;
                    UnitCategory.CurrentUnit.Value = displayUnitValue;
                }
            }
        }

        public bool HasPoolCategory
        {
            get
            {
                return UnitManager.IsPoolUnitCategory(UnitCategory);
            }
        }

        /// <summary>
        /// Clones this instance along with Unit, Value and OrigValue.
        /// </summary>
        /// <remarks>Parent references are set to null.</remarks>
        public virtual VizTypeSingle Clone()
        {
           var u = Unit.Copy();
           var val = Value.Copy();
           var origVal = OrigValue.Copy();

           // MemberwiseClone shares every other field; unit, Value and OrigValue are replaced by
           // copies and ReferenceTypes is recreated lazily for the clone.
           var variable = (VizTypeSingle) MemberwiseClone();
           variable._referenceTypes = null;

           variable.SetUnit(u);
           variable.OrigValue = origVal;
           variable.Value = val;
           return variable;
        }
    }
}
