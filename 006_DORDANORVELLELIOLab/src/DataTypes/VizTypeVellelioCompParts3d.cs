/*
 * Base for components whose parts form a 3-D grid addressed by row, column and layer. Each part
 * element lives under a pathname built from the data node, a dimension name and a bracketed index,
 * and every lookup calls PropagateChanges on the element it finds. The layer count is found by
 * probing heights and is cached until the next Refresh. Aggregate height, width and depth
 * variables sit in settable properties for subclasses to fill.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// VizTypeVellelioCompParts3d class.
    /// </summary>
    public abstract class VizTypeVellelioCompParts3d : VizTypeVellelioCompParts, IObservableListener
    {
        public enum ComponentRowsModels { _1RowModel = 0, _2RowModel, _3RowModel }

        protected VizTypeVellelioCompParts3d(string typeId, string componentId) : base (typeId, componentId) { }

        /// <summary>
        /// Maps 1, 2 and 3 rows to the matching row model.
        /// </summary>
        public virtual ComponentRowsModels ComponentRowsModel
        {
            get
            {
                switch (PartRows)
                {
                    case 1:
                        return ComponentRowsModels._1RowModel;
                    case 2:
                        return ComponentRowsModels._2RowModel;
                    case 3:
                        return ComponentRowsModels._3RowModel;
                    default:
                        return (ComponentRowsModels) PartRows-1;
                }
            }
        }
        
        public abstract IBindingList Depth { get; }
        public abstract IBindingList OrigDepth { get; }
        public VizTypeSingle WidthT { get; set; }
        public VizTypeSingle HeightT { get; set; }
        public VizTypeSingle DepthT { get; set; }

        /// <summary>
        /// The base refresh runs first so that the layer probe sees the refreshed tree; subscribers
        /// are notified last.
        /// </summary>
        public override void Refresh(VizTypeBase source)
        {
            base.Refresh(source);
            CalculateLayersCount();
            OnRefreshed();
        }

        public virtual string PartHeightName { get { return "Height"; } }
        public virtual string PartWidthName { get { return "Width"; } }
        public virtual string PartDepthName { get { return "Depth"; } }
        public override string PartsNodeHeightName { get { return "\\" + PartHeightName; } }
        public override string PartsNodeWidthName { get { return "\\" + PartWidthName; } }
        public string PartsNodeDepthName { get { return "\\" + PartDepthName; } }

        /// <summary>
        /// The index is 1-based and ordered row, slice, column; for example row 0, column 2 and
        /// slice 1 give "[1,2,3]".
        /// </summary>
        public static string GeneratePartName(int row, int colomn, int slice)
        {
            return "[" + (row + 1) + "," + (slice + 1) + "," + (colomn + 1) + "]";
        }

        protected static string GetPartPathname(string pathname, int row, int colomn, int slice)
        {
            return pathname + "\\" + GeneratePartName(row, colomn, slice);
        }

        /// <summary>
        /// Null until first computed; reads compute it when absent, and Refresh recomputes it.
        /// </summary>
        private int? _layersCount = null;

        public override int LayersCount
        {
            get
            {
                if (_layersCount == null)
                    CalculateLayersCount();
                return _layersCount.Value;
            }
        }

        /// <summary>
        /// Counts layers from layer 0 until the first one whose height part is missing. If layers 0
        /// and 1 exist and layer 2 does not, the count is 2; if no height part exists at all, it is
        /// 0.
        /// </summary>
        private void CalculateLayersCount()
        {
            var layer = 0;
            while (true)
            {
                var partPosLayer = new PartPositionPhysical(0, 0, layer);
                if (GetPartHeight(partPosLayer, 0) == null)
                    break;
                layer ++;
            }
            _layersCount = layer;
        }

        #region >>> For calculation - the user is not to write parameters in form for each part

        /// <summary>
        /// Looks up the height part under the data node and height dimension name; null when absent
        /// or not a single-valued element.
        /// </summary>
        public override VizTypeSingle GetPartHeight(PartPositionPhysical partPos, int subComponentLevel)
        {
            var pathname = GetPartPathname(DataNodeLongName + PartsNodeHeightName, partPos.Row, partPos.Colomn, partPos.Layer);
            var vizType = GetVizTypeByPathname(pathname);
            if (vizType != null)
                vizType.PropagateChanges(true);
            return vizType as VizTypeSingle;
        }

        public override VizTypeSingle GetPartWidth(PartPositionPhysical partPos, int subComponentLevel)
        {
            var pathnameHeader = DataNodeLongName + PartsNodeWidthName;
            var vizType = GetVizTypeByPathname(GetPartPathname(pathnameHeader, partPos.Row, partPos.Colomn, partPos.Layer));
            if (vizType == null)
            {
                vizType = GetVizTypeByPathname(GetPartPathname(pathnameHeader, partPos.Row, partPos.Colomn, partPos.Layer));
            }
            if (vizType != null)
                vizType.PropagateChanges(true);
            return vizType as VizTypeSingle;
        }

        public virtual VizTypeSingle GetPartDepth(PartPositionPhysical partPos, int subComponentLevel)
        {
            var pathnameHeader = DataNodeLongName + PartsNodeDepthName;
            var vizType = GetVizTypeByPathname(GetPartPathname(pathnameHeader, partPos.Row, partPos.Colomn, partPos.Layer));
            if (vizType != null)
                vizType.PropagateChanges(true);
            return vizType as VizTypeSingle;
        }

        /// <summary>
        /// Returns NaN when the part is missing or the iteration index lies outside its value list.
        /// </summary>
        public override double GetPartValue(VizTypeNode value, PartPositionPhysical partPos, int iteration)
        {
            var variable = GetPartVariable(value, partPos);
            if (variable != null && iteration >= 0 && iteration < variable.Value.Count)
                return Convert.ToDouble(variable.Value[iteration]);
            return double.NaN;
        }

        public override VizTypeSingle GetPartVariable(VizTypeNode value, PartPositionPhysical partPos)
        {
            VizTypeSingle variable = null;
            // The part is looked up relative to the given node by its bracketed name only.
            if (value != null)
                variable = value.GetVizTypeByPathname(GeneratePartName(partPos.Row, partPos.Colomn, partPos.Layer)) as VizTypeSingle;
            if (variable == null)
                return null;
            // Unit category assignment and propagation happen on every successful lookup.
            variable.AssignUnitCategory();
            variable.PropagateChanges(true);
            return variable;
        }

        /// <summary>
        /// Uses the part at index [1,1,1] as representative of all parts; empty when that part is
        /// missing.
        /// </summary>
        public override string GetPartUnit(VizTypeNode value)
        {
            var variable = GetPartVariable(value, new PartPositionPhysical(0, 0, 0));
            if (variable == null)
                return string.Empty;
            return variable.Unit;
        }

        /// <summary>
        /// The sub-layer count is ignored; the stored aggregate is returned, which may be null
        /// until a subclass sets it.
        /// </summary>
        public override VizTypeSingle GetHeightVariable(int subLayerCount)
        {
            return HeightT;
        }
        
        public override VizTypeSingle GetWidthVariable(int subLayerCount)
        {
            return WidthT;
        }
        
        public virtual VizTypeSingle GetDepthType(int subLayerCount)
        {
            return DepthT;
        }

        #endregion

        /// <summary>
        /// Called by the observable this object registers with; subclasses decide what to
        /// recompute.
        /// </summary>
        public abstract void ObservableChangedCallback(object sender);
    }
}
