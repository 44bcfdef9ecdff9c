/*
 * Models a battery-cell component whose parts are named Dx, Dy and Dz for width, depth and height
 * under the BatteryCells node. Total height, width and depth are sums of part sizes along columns,
 * rows and layers, repeated once per iteration into binding lists. These lists are rebuilt lazily,
 * on Refresh, and when the parts' current unit notifies this object. The same totals in original
 * units are also published as integer VizTypeLong elements through HeightT, WidthT and DepthT.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioHybridCompound : VizTypeVellelioCompParts3d
    {
        public const string PartHeightNameConst = "Dz";
        public const string PartWidthNameConst = "Dx";
        public const string PartDepthNameConst = "Dy";
        public const string CellsNodeName = "BatteryCells";
        public override string PartHeightName { get { return PartHeightNameConst; } }
        public override string PartWidthName { get { return PartWidthNameConst; } }
        public override string PartDepthName { get { return PartDepthNameConst; } }
        public override string DataNodeShortName { get { return CellsNodeName; } }
        /// <summary>
        /// Captured once from the part at index [1,1,1]; this object registers on its current unit,
        /// which is how unit changes reach ObservableChangedCallback.
        /// </summary>
        protected UnitCategory _partsCategory;

        public VizTypeVellelioHybridCompound(string typeId, string componentId)
            : base(typeId, componentId)
        { }

        /// <summary>
        /// Three rows give the 1-row model, and four rows whose last row's front part is active
        /// give the 3-row model. Any other case, including four rows with that part inactive, gives
        /// the 2-row model.
        /// </summary>
        public override ComponentRowsModels ComponentRowsModel
        {
            get
            {
                if (PartRows == 3)
                    return ComponentRowsModels._1RowModel;
                var frontPos = new PartPositionPhysical(PartRows-1, 0, 0);
                if (PartRows == 4 && GetPartActive(frontPos))
                    return ComponentRowsModels._3RowModel;
                return ComponentRowsModels._2RowModel;
            }
        }

        #region Dimensions

        /// <summary>
        /// Converted and original totals, holding one identical entry per iteration.
        /// </summary>
        private readonly BindingList<float> _height = new BindingList<float>(), _width = new BindingList<float>(), _depth = new BindingList<float>();
        private readonly BindingList<float> _origHeight = new BindingList<float>(), _origWidth = new BindingList<float>(), _origDepth = new BindingList<float>();

        /// <summary>
        /// The base refresh recounts layers before the dimensions are summed, and the depth sum
        /// depends on that count.
        /// </summary>
        public override void Refresh(VizTypeBase source)
        {
            base.Refresh(source);
            RecalculateDimensions();
        }

        public override IBindingList Height
        {
            get
            {
                // An empty list triggers a rebuild on read; when IterationsCount is zero the list
                // stays empty and every read recomputes.
                if (_height.Count == 0)
                    RecalculateDimensions();
                return _height;
            }
        }

        public override IBindingList Width
        {
            get
            {
                if (_width.Count == 0)
                    RecalculateDimensions();
                return _width;
            }
        }

        public override IBindingList Depth
        {
            get
            {
                if (_depth.Count == 0)
                    RecalculateDimensions();
                return _depth;
            }
        }

        public override IBindingList OrigHeight
        {
            get
            {
                if (_origHeight.Count == 0)
                    RecalculateDimensions();
                return _origHeight;
            }
        }

        public override IBindingList OrigWidth
        {
            get
            {
                if (_origWidth.Count == 0)
                    RecalculateDimensions();
                return _origWidth;
            }
        }

        public override IBindingList OrigDepth
        {
            get
            {
                if (_origDepth.Count == 0)
                    RecalculateDimensions();
                return _origDepth;
            }
        }

        /// <summary>
        /// The unit registration is made once, and only after a part at the origin with a unit
        /// category has been found; until then each recalculation tries again.
        /// </summary>
        private void RecalculateDimensions()
        {
            if (_partsCategory == null)
            {
                var partHeight = GetPartHeight(new PartPositionPhysical(0, 0, 0), 0);
                if (partHeight != null && partHeight.UnitCategory != null)
                {
                    _partsCategory = partHeight.UnitCategory;
                    _partsCategory.CurrentUnit.Register(this);
                }
            }
            RecalculateHeight();
            RecalculateWidth();
            RecalculateDepth();
        }

        private void RecalculateHeight()
        {
            // Events are saved and switched off so that Clear and the adds raise no per-item
            // notifications. Restoring the saved flags and calling ResetBindings then raises a
            // single reset.
            var heightEventsEnabled = _height.RaiseListChangedEvents;
            var origHeightEventsEnabled = _origHeight.RaiseListChangedEvents;
            _height.RaiseListChangedEvents = false;
            _height.Clear();
            _origHeight.RaiseListChangedEvents = false;
            _origHeight.Clear();
            var currentHeight = 0.0f;
            var origHeight = 0.0f;
            VizTypeSingle partHeight = null;
            // Sums the first value of each column's part in row 0 and layer 0; columns of 10, 20
            // and 30 give 60. Missing or empty parts are skipped.
            for (var colomn = 0; colomn < PartColomns; colomn++)
            {
                var partPos = new PartPositionPhysical(0, colomn, 0);
                partHeight = GetPartHeight(partPos, 0);
                if (partHeight != null && partHeight.Value.Count > 0)
                {
                    currentHeight += System.Convert.ToSingle(partHeight.Value[0]);
                    origHeight += Convert.ToSingle(partHeight.OrigValue[0]);
                }
            }
            // Every iteration receives the same total.
            for (var iteration = 0; iteration < IterationsCount; iteration++)
            {
                _height.Add(currentHeight);
                _origHeight.Add(origHeight);
            }
            // partHeight holds the lookup for the last column, so HeightT is created or updated
            // only when that part exists.
            if (partHeight != null)
            {
                if (HeightT == null)
                {
                    // Created once under the dynamic node; later passes only replace its series.
                    var heightData = new VizTypeLong
                    {
                        ID = "Height",
                        Name = "Height",
                        Parent = GetVizTypeByPathname(DynamicNodeName)
                    };
                    // Convert.ToInt32 on a float rounds to the nearest integer with halves going
                    // to even, so 12.5 becomes 12 and 13.5 becomes 14.
                    heightData.SetSeries(_origHeight.ToList().ConvertAll(Convert.ToInt32).ToArray());
                    heightData.OrigUnit = partHeight.OrigUnit;
                    heightData.AssignUnitCategory();
                    HeightT = heightData;
                }
                else
                {
                    // If HeightT holds something other than a VizTypeLong, it is left unchanged.
                    var heightData = HeightT as VizTypeLong;
                    if (heightData != null)
                        heightData.SetSeries(_origHeight.ToList().ConvertAll(Convert.ToInt32).ToArray());
                }
            }
            _height.RaiseListChangedEvents = heightEventsEnabled;
            _height.ResetBindings();
            _origHeight.RaiseListChangedEvents = origHeightEventsEnabled;
            _origHeight.ResetBindings();
        }

        private void RecalculateWidth()
        {
            var widthEventsEnabled = _width.RaiseListChangedEvents;
            _width.RaiseListChangedEvents = false;
            _width.Clear();
            var origWidthEventsEnabled = _origWidth.RaiseListChangedEvents;
            _origWidth.RaiseListChangedEvents = false;
            _origWidth.Clear();
            var currentWidth = 0.0f;
            var origWidth = 0.0f;
            VizTypeSingle partWidth = null;
            // Sums the first value of each row's width part in column 0 and layer 0.
            for (var row = 0; row < PartRows; row++)
            {
                var partPos = new PartPositionPhysical(row, 0, 0);
                partWidth = GetPartWidth(partPos, 0);
                if (partWidth != null)
                {
                    if (partWidth.Value.Count > 0)
                    {
                        currentWidth += Convert.ToSingle(partWidth.Value[0]);
                        origWidth += Convert.ToSingle(partWidth.OrigValue[0]);
                    }
                }
            }
            for (var iteration = 0; iteration < IterationsCount; iteration++)
            {
                _width.Add(currentWidth);
                _origWidth.Add(origWidth);
            }
            if (partWidth != null)
            {
                if (WidthT == null)
                {
                    var widthData = new VizTypeLong
                    {
                        ID = "Width",
                        Name = "Width",
                        Parent = GetVizTypeByPathname(DynamicNodeName)
                    };
                    widthData.SetSeries(_origWidth.ToList().ConvertAll(Convert.ToInt32).ToArray());
                    widthData.OrigUnit = partWidth.OrigUnit;
                    widthData.AssignUnitCategory();
                    WidthT = widthData;
                }
                else
                {
                    var widthData = WidthT as VizTypeLong;
                    if (widthData != null)
                        widthData.SetSeries(_origWidth.ToList().ConvertAll(Convert.ToInt32).ToArray());
                }
            }
            _width.RaiseListChangedEvents = widthEventsEnabled;
            _width.ResetBindings();
            _origWidth.RaiseListChangedEvents = origWidthEventsEnabled;
            _origWidth.ResetBindings();
        }

        private void RecalculateDepth()
        {
            var depthEventsEnabled = _depth.RaiseListChangedEvents;
            _depth.RaiseListChangedEvents = false;
            _depth.Clear();
            var origDepthEventsEnabled = _origDepth.RaiseListChangedEvents;
            _origDepth.RaiseListChangedEvents = false;
            _origDepth.Clear();
            var currentDepth = 0.0f;
            var origDepth = 0.0f;
            VizTypeSingle partDepth = null;
            // The layer count comes from probing height parts, so layers without a height part are
            // not summed here.
            for (var layer = 0; layer < LayersCount; layer++)
            {
                var partPos = new PartPositionPhysical(0, 0, layer);
                partDepth = GetPartDepth(partPos, 0);
                if (partDepth != null)
                {
                    if (partDepth.Value.Count > 0)
                    {
                        currentDepth += Convert.ToSingle(partDepth.Value[0]);
                        origDepth += Convert.ToSingle(partDepth.OrigValue[0]);
                    }
                }
            }
            for (var iteration = 0; iteration < IterationsCount; iteration++)
            {
                _depth.Add(currentDepth);
                _origDepth.Add(origDepth);
            }
            if (partDepth != null)
            {
                if (DepthT == null)
                {
                    var depthData = new VizTypeLong
                    {
                        ID = "Depth",
                        Name = "Depth",
                        Parent = GetVizTypeByPathname(DynamicNodeName)
                    };
                    depthData.OrigValue.Add(Convert.ToInt32(origDepth));
                    depthData.SetSeries(_origDepth.ToList().ConvertAll(Convert.ToInt32).ToArray());
                    depthData.OrigUnit = partDepth.OrigUnit;
                    depthData.AssignUnitCategory();
                    DepthT = depthData;
                }
                else
                {
                    var depthData = DepthT as VizTypeLong;
                    if (depthData != null)
                        depthData.SetSeries(_origDepth.ToList().ConvertAll(Convert.ToInt32).ToArray());
                }
            }
            _depth.RaiseListChangedEvents = depthEventsEnabled;
            _depth.ResetBindings();
            _origDepth.RaiseListChangedEvents = origDepthEventsEnabled;
            _origDepth.ResetBindings();
        }
        #endregion

        /// <summary>
        /// Called when the registered current unit changes; all three dimensions are recomputed so
        /// the converted totals follow the new unit.
        /// </summary>
        public override void ObservableChangedCallback(object sender)
        {
            RecalculateDimensions();
        }
    }
}
