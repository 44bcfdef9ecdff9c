/*
 * Exposes a battery's cell-level dimensions next to the module-level ones its base provides. Cells
 * are found by path inside the first module under the BatteryCells node. The grid size along rows,
 * columns and layers is found by probing cell height variables until one is missing. Height totals
 * cell heights across columns, width totals across rows and depth totals across layers. Each total
 * is repeated once per iteration into binding lists and mirrored into VizTypeLong variables.
 * Refresh and the change callback recompute counts or totals, and the list getters recompute
 * lazily when a list is empty.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompBattery : VizTypeVellelioHybridCompound, IMultiSubLayerComponent
    {
        /// <summary>
        /// Unit category of the module-level part height at (0,0,0); it is only set while null, so
        /// this component registers with its current unit at most once.
        /// </summary>
        UnitCategory _subPartsCategory;
        /// <summary>
        /// Current and original totals; each list holds IterationsCount copies of one summed value.
        /// </summary>
        private readonly BindingList<float> _subCompHeight = new BindingList<float>();
        private readonly BindingList<float> _subCompWidth = new BindingList<float>();
        private readonly BindingList<float> _subCompDepth = new BindingList<float>();
        private readonly BindingList<float> _subCompOrigHeight = new BindingList<float>();
        private readonly BindingList<float> _subCompOrigWidth = new BindingList<float>();
        private readonly BindingList<float> _subCompOrigDepth = new BindingList<float>();
        public const string ModulesNodeName = "BatteryModules";
        /// <summary>
        /// Row and column counts use 0 as "not computed", so a grid with no rows is probed again on
        /// every read; the layer count is nullable, so a computed zero is kept.
        /// </summary>
        private Int32 _subCompPartRows;
        private Int32 _subCompPartColomns;
        private Int32? _subCompLayersCount;

        /// <summary>
        /// The component's data lives under the BatteryModules node.
        /// </summary>
        public override string DataNodeShortName
        {
            get
            {
                return ModulesNodeName;
            }
        }

        public string SubComponentShortName
        {
            get
            {
                return CellsNodeName;
            }
        }

        public VizTypeVellelioCompBattery(String typeId, string componentId)
            : base(typeId, componentId)
        {

        }

        public override void SetComponentTags()
        {
            // Tags the cells node as "Parts", each of its direct children as a component, and each
            // child of those that are VizTypeNode as display-as-value, before the base adds its
            // own tags. Without the cells node only the base tags are set.
            if (ModulePartsNode != null)
            {
                ModulePartsNode.RegisterTag("Parts");
                foreach (var item in ModulePartsNode.Nodes.Values)
                {
                    item.RegisterTag(ComponentTag);
                    if (item is VizTypeNode)
                    {
                        var modulePart = item as VizTypeNode;
                        foreach (var child in modulePart.Nodes.Values)
                        {
                            child.RegisterTag(DisplayAsValueTag);
                        }
                    }
                }
            }
            base.SetComponentTags();
        }

        public override string ComponentPrefix
        {
            get
            {
                // Example: Name "Pack" gives "Pack / "; an empty or null name falls back to the
                // base prefix.
                if (!String.IsNullOrEmpty(Name))
                {
                    return String.Format("{0} / ", Name);
                }
                return base.ComponentPrefix;
            }
        }


        public VizTypeNode ModulePartsNode
        {
            get
            {
                // Both node properties resolve their path on every access and return null when the
                // path is missing or the node is not a VizTypeNode.
                return GetVizTypeByPathname(@"Dynamic node\BatteryModules\BatteryCells") as VizTypeNode;
            }
        }

        public VizTypeNode ModuleNode
        {
            get
            {
                return GetVizTypeByPathname(@"Dynamic node\BatteryModules") as VizTypeNode;
            }
        }

        public override void Refresh(VizTypeBase source)
        {
            // The base refresh runs first so lookups see its updated tree; counts are refreshed
            // before the totals because the total loops iterate over them.
            base.Refresh(source);
            RecalculateSubPartCounts();
            RecalculateSubCompDimensions();
        }

        internal void RecalculateSubPartCounts()
        {
            // Overwrites the cached counts unconditionally, unlike the lazy getters, which only
            // fill a value that is not computed.
            this._subCompPartRows = GetSubPartRows();
            this._subCompPartColomns = GetSubPartCols();
            this._subCompLayersCount = GetSubLayerCount();
        }

        Int32 GetSubPartRows()
        {
            // Probes rows 0, 1, 2 and so on at column 0 and layer 0 until a cell height is
            // missing; heights at rows 0 to 3 give 4. A gap stops the count, so rows after it are
            // not counted.
            var result = 0;
            while (true)
            {
                var pos = new PartPositionPhysical(result, 0, 0);
                var partH = GetSubPartHeight(pos);
                if (partH == null) break;
                result++;
            }
            return result;
        }




        Int32 GetSubPartCols()
        {
            // Same probe along columns, at row 0 and layer 0.
            var result = 0;
            while (true)
            {
                var pos = new PartPositionPhysical(0, result, 0);
                var partH = GetSubPartHeight(pos);
                if (partH == null) break;
                result++;
            }
            return result;
        }

        Int32 GetSubLayerCount()
        {
            // Same probe along layers, at row 0 and column 0.
            var result = 0;
            while (true)
            {
                var pos = new PartPositionPhysical(0, 0, result);
                var partH = GetSubPartHeight(pos);
                if (partH == null) break;
                result++;
            }
            return result;
        }

        public int SubCompPartRows
        {
            get
            {
                if (this._subCompPartRows == 0)
                {
                    this._subCompPartRows = GetSubPartRows();
                }
                return this._subCompPartRows;
            }
        }

        public int SubCompPartColoums
        {
            get
            {
                if (this._subCompPartColomns == 0)
                {
                    this._subCompPartColomns = GetSubPartCols();
                }
                return this._subCompPartColomns;
            }
        }



        public int SubCompLayersCount
        {
            get
            {
                if (_subCompLayersCount == null)
                {
                    _subCompLayersCount = GetSubLayerCount();
                }
                return _subCompLayersCount.Value;
            }
        }

        public VizTypeSingle GetSubPartHeight(PartPositionPhysical partPos)
        {
            // Looks the cell height up only in the first child of the cells node, which must
            // exist. Changes on the value are propagated before it is returned. The result is null
            // when there is no module, no such path, or the value is not a VizTypeSingle.
            var part = ModulePartsNode.Nodes.Values.FirstOrDefault();
            VizTypeBase val = null;
            if (part != null)
            {
                var path = VizTypeVellelioCompParts3d.GetPartPathname("\\" + VizTypeVellelioCompBatteryModule.PartHeightNameConst, partPos.Row, partPos.Colomn, partPos.Layer);
                val = part.GetVizTypeByPathname(path);
                if (val != null)
                {
                    val.PropagateChanges(true);
                }
            }
            return val as VizTypeSingle;
        }

        //assuming along x is row count
        public override VizTypeSingle GetPartHeight(PartPositionPhysical partPos, Int32 subComponentLevel)
        {
            // Level 0 is the module level, handled by the base. Any other level reads the cell
            // from the first module with the same lookup as GetSubPartHeight, so all modules are
            // treated alike.
            if(subComponentLevel == 0)
            {
                return base.GetPartHeight(partPos, 0);
            }
            var part = ModulePartsNode.Nodes.Values.FirstOrDefault();
            VizTypeBase val = null;
            if (part != null)
            {
                var path = VizTypeVellelioCompParts3d.GetPartPathname("\\" + VizTypeVellelioCompBatteryModule.PartHeightNameConst, partPos.Row, partPos.Colomn, partPos.Layer);
                val = part.GetVizTypeByPathname(path);
                if (val != null)
                {
                    val.PropagateChanges(true);
                }
            }
            return val as VizTypeSingle;
        }
        //assuming along y is coloumn count
        public override VizTypeSingle GetPartWidth(PartPositionPhysical partPos, Int32 subComponentLevel)
        {
            // Same split as for height, reading the cell width variable.
            if (subComponentLevel == 0)
            {
                return base.GetPartWidth(partPos, 0);
            }
            var part = ModulePartsNode.Nodes.Values.FirstOrDefault();
            VizTypeBase val = null;
            if (part != null)
            {
                var path = VizTypeVellelioCompParts3d.GetPartPathname("\\" + VizTypeVellelioCompBatteryModule.PartWidthNameConst, partPos.Row, partPos.Colomn, partPos.Layer);
                val = part.GetVizTypeByPathname(path);
                if (val != null)
                {
                    val.PropagateChanges(true);
                }
            }
            return val as VizTypeSingle;
        }
        public override VizTypeSingle GetPartDepth(PartPositionPhysical partPos, Int32 subComponentLevel)
        {
            // Same split as for height, reading the cell depth variable.
            if (subComponentLevel == 0)
            {
                return base.GetPartDepth(partPos, 0);
            }
            var part = ModulePartsNode.Nodes.Values.FirstOrDefault();
            VizTypeBase val = null;
            if (part != null)
            {
                var path = VizTypeVellelioCompParts3d.GetPartPathname("\\" + VizTypeVellelioCompBatteryModule.PartDepthNameConst, partPos.Row, partPos.Colomn, partPos.Layer);
                val = part.GetVizTypeByPathname(path);
                if (val != null)
                {
                    val.PropagateChanges(true);
                }
            }
            return val as VizTypeSingle;
        }
        public override VizTypeSingle GetHeightVariable(int subLayerCount)
        {
            // Level 0 defers to the base. Other levels build the cell total on first request and
            // still return null when no cell was found to build it from.
            if (subLayerCount == 0) return base.GetHeightVariable(subLayerCount);
            if (SubCompHeightT == null)
            {
                RecalculateSubCompHeight();
            }
            return SubCompHeightT;
        }
        public override VizTypeSingle GetWidthVariable(int subLayerCount)
        {
            if (subLayerCount == 0) return base.GetWidthVariable(subLayerCount);
            if (SubCompWidthT == null)
            {
                RecalculateSubCompWidth();
            }
            return SubCompWidthT;
        }
        public override VizTypeSingle GetDepthType(int subLayerCount)
        {
            if (subLayerCount == 0) return base.GetDepthType(subLayerCount);
            if (SubCompDepthT == null)
            {
                RecalculateSubCompDepth();
            }
            return SubCompDepthT;
        }

        public override void ObservableChangedCallback(object sender)
        {
            // After the base handles the change, all three totals are rebuilt from the current
            // cell values.
            base.ObservableChangedCallback(sender);
            RecalculateSubCompDimensions();
        }

        void RecalculateSubCompDimensions()
        {
            // The category comes from the module-level height, not a cell, and is captured once it
            // becomes available.
            if (_subPartsCategory == null)
            {
                var ss = GetPartHeight(new PartPositionPhysical(0, 0, 0), 0);
                if (ss != null)
                {
                    if (ss.UnitCategory != null)
                    {
                        _subPartsCategory = ss.UnitCategory;
                        _subPartsCategory.CurrentUnit.Register(this);
                    }
                }
            }
            RecalculateSubCompHeight();
            RecalculateSubCompWidth();
            RecalculateSubCompDepth();
        }


        void RecalculateSubCompHeight()
        {
            // Events are suspended while the lists are cleared and refilled, so bound views see
            // one reset instead of one event per element.
            var restoreSubCompHeightRaiseListChanged = _subCompHeight.RaiseListChangedEvents;
            var restoreSubCompOrigHeightRaiseListChanged = _subCompOrigHeight.RaiseListChangedEvents;

            this._subCompHeight.RaiseListChangedEvents = false;
            this._subCompHeight.Clear();

            this._subCompOrigHeight.RaiseListChangedEvents = false;
            this._subCompOrigHeight.Clear();

            float height = 0;
            float origHeight = 0;
            VizTypeSingle val = null;
            // Sums the heights of the cells along row 0 across all columns at layer 0, using only
            // each cell's first value. Example: three columns of 10, 10 and 12 give 32, added
            // IterationsCount times.
            for (int i = 0; i < SubCompPartColoums; i++)
            {
                var pos = new PartPositionPhysical(0, i, 0);
                val = this.GetPartHeight(pos, 1);
                if (val != null && val.Value.Count > 0)
                {
                    height += Convert.ToSingle(val.Value[0]);
                    origHeight += Convert.ToSingle(val.OrigValue[0]);
                }
            }
            for (int i = 0; i < IterationsCount; i++)
            {
                this._subCompHeight.Add(height);
                this._subCompOrigHeight.Add(origHeight);
            }

            // val holds the last column's lookup, so the variable is created or updated only when
            // that lookup succeeded.
            if (val != null)
            {
                if (SubCompHeightT == null)
                {
                    var vizT = new VizTypeLong()
                    {
                        ID = "Height",
                        Name = "Height",
                        Parent = ModulePartsNode
                    };
                    // Built from the original totals, with the last cell's unit. Convert.ToInt32
                    // rounds to the nearest integer with halves to even, e.g. 32.6 gives 33 and
                    // 32.5 gives 32.
                    vizT.SetSeries(this._subCompOrigHeight.ToList().ConvertAll(Convert.ToInt32).ToArray());
                    vizT.OrigUnit = val.OrigUnit;
                    vizT.AssignUnitCategory();

                    SubCompHeightT = vizT;
                }
                else
                {
                    var so = SubCompHeightT as VizTypeLong;
                    if (so != null)
                    {
                        so.SetSeries(this._subCompOrigHeight.ToList().ConvertAll(Convert.ToInt32).ToArray());
                    }
                }
            }


            // Restores the earlier event setting and raises one reset so bindings reload.
            this._subCompHeight.RaiseListChangedEvents = restoreSubCompHeightRaiseListChanged;
            this._subCompHeight.ResetBindings();

            this._subCompOrigHeight.RaiseListChangedEvents = restoreSubCompOrigHeightRaiseListChanged;
            this._subCompOrigHeight.ResetBindings();
        }

        void RecalculateSubCompWidth()
        {
            var restoreSubCompWidthRaiseListChanged = this._subCompWidth.RaiseListChangedEvents;
            this._subCompWidth.RaiseListChangedEvents = false;
            this._subCompWidth.Clear();

            var restoreSubCompOrigWidthRaiseListChanged = this._subCompOrigWidth.RaiseListChangedEvents;
            this._subCompOrigWidth.RaiseListChangedEvents = false;
            this._subCompOrigWidth.Clear();

            float width = 0;
            float origWidth = 0;
            VizTypeSingle val = null;
            // Width sums the cells along column 0 across all rows at layer 0.
            for (int i = 0; i < SubCompPartRows; i++)
            {
                var pos = new PartPositionPhysical(i, 0, 0);
                val = this.GetPartWidth(pos, 1);
                if (val != null && val.Value.Count > 0)
                {
                    width += Convert.ToSingle(val.Value[0]);
                    origWidth += Convert.ToSingle(val.OrigValue[0]);
                }
            }
            for (int i = 0; i < IterationsCount; i++)
            {
                this._subCompWidth.Add(width);
                this._subCompOrigWidth.Add(origWidth);
            }

            if (val != null)
            {
                if (SubCompWidthT == null)
                {
                    var valT = new VizTypeLong()
                    {
                        ID = "Width",
                        Name = "Width",
                        Parent = ModulePartsNode
                    };
                    valT.SetSeries(this._subCompOrigWidth.ToList().ConvertAll(Convert.ToInt32).ToArray());
                    valT.OrigUnit = val.OrigUnit;
                    valT.AssignUnitCategory();

                    SubCompWidthT = valT;
                }
                else
                {
                    var so = SubCompWidthT as VizTypeLong;
                    if (so != null)
                    {
                        so.SetSeries(this._subCompOrigWidth.ToList().ConvertAll(Convert.ToInt32).ToArray());
                    }
                }
            }

            this._subCompWidth.RaiseListChangedEvents = restoreSubCompWidthRaiseListChanged;
            this._subCompWidth.ResetBindings();

            this._subCompOrigWidth.RaiseListChangedEvents = restoreSubCompOrigWidthRaiseListChanged;
            this._subCompOrigWidth.ResetBindings();
        }

        void RecalculateSubCompDepth()
        {
            var restoreSubCompDepthRaiseListChanged = this._subCompDepth.RaiseListChangedEvents;
            this._subCompDepth.RaiseListChangedEvents = false;
            this._subCompDepth.Clear();

            var restoreSubCompOrigDepthRaiseListChanged = this._subCompOrigDepth.RaiseListChangedEvents;
            this._subCompOrigDepth.RaiseListChangedEvents = false;
            this._subCompOrigDepth.Clear();

            float depth = 0;
            float origDepth = 0;
            VizTypeSingle val = null;
            // Depth sums the cells across all layers at row 0 and column 0.
            for (int i = 0; i < SubCompLayersCount; i++)
            {
                var pos = new PartPositionPhysical(0, 0, i);
                val = this.GetPartDepth(pos, 1);
                if (val != null && val.Value.Count > 0)
                {
                    depth += Convert.ToSingle(val.Value[0]);
                    origDepth += Convert.ToSingle(val.OrigValue[0]);
                }
            }
            for (int i = 0; i < IterationsCount; i++)
            {
                this._subCompDepth.Add(depth);
                this._subCompOrigDepth.Add(origDepth);
            }

            if (val != null)
            {
                if (SubCompDepthT == null)
                {
                    var valT = new VizTypeLong()
                    {
                        ID = "Depth",
                        Name = "Depth",
                        Parent = ModulePartsNode
                    };
                    // The rounded total is also added to OrigValue directly, before the series is
                    // set.
                    valT.OrigValue.Add(Convert.ToInt32(origDepth));
                    valT.SetSeries(this._subCompOrigDepth.ToList().ConvertAll(Convert.ToInt32).ToArray());
                    valT.OrigUnit = val.OrigUnit;
                    valT.AssignUnitCategory();

                    SubCompDepthT = valT;
                }
                else
                {
                    var so = SubCompDepthT as VizTypeLong;
                    if (so != null)
                    {
                        so.SetSeries(this._subCompOrigDepth.ToList().ConvertAll(Convert.ToInt32).ToArray());
                    }
                }
            }
            this._subCompDepth.RaiseListChangedEvents = restoreSubCompDepthRaiseListChanged;
            this._subCompDepth.ResetBindings();

            this._subCompOrigDepth.RaiseListChangedEvents = restoreSubCompOrigDepthRaiseListChanged;
            this._subCompOrigDepth.ResetBindings();
        }

        public IBindingList SubCompHeight
        {
            get
            {
                // Each list getter rebuilds all three totals when its own list is empty. If
                // IterationsCount is 0 the lists stay empty, so every read rebuilds again.
                if (this._subCompHeight.Count == 0)
                {
                    RecalculateSubCompDimensions();
                }
                return this._subCompHeight;
            }
        }

        public IBindingList SubCompWidth
        {
            get
            {
                if (this._subCompWidth.Count == 0)
                {
                    RecalculateSubCompDimensions();
                }
                return this._subCompWidth;
            }
        }

        public IBindingList SubCompDepth
        {
            get
            {
                if (this._subCompDepth.Count == 0)
                {
                    RecalculateSubCompDimensions();
                }
                return this._subCompDepth;
            }
        }

        public IBindingList SubCompOrigHeight
        {
            get
            {
                if (this._subCompOrigHeight.Count == 0)
                {
                    RecalculateSubCompDimensions();
                }
                return this._subCompOrigHeight;
            }
        }

        public IBindingList SubCompOrigWidth
        {
            get
            {
                if (this._subCompOrigWidth.Count == 0)
                {
                    RecalculateSubCompDimensions();
                }
                return this._subCompOrigWidth;
            }
        }

        public IBindingList SubCompOrigDepth
        {
            get
            {
                if (this._subCompOrigDepth.Count == 0)
                {
                    RecalculateSubCompDimensions();
                }
                return this._subCompOrigDepth;
            }
        }

        /// <summary>
        /// These three variables are assigned by the recalculation methods and stay null until a
        /// cell lookup succeeds.
        /// </summary>
        public VizTypeSingle SubCompWidthT
        {
            get; set;
        }

        public VizTypeSingle SubCompHeightT
        {
            get; set;
        }

        public VizTypeSingle SubCompDepthT
        {
            get; set;
        }
    }
}
