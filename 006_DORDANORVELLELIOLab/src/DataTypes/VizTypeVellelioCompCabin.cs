/*
 * Models a cabin component whose parts sit in a grid of rows, columns and three fixed layers, and
 * derives whole-cabin height, width and depth from those parts. RecalculateDimensions fills each
 * dimension list by summing the first value of the parts along one edge of the grid, then
 * repeating that total once per iteration. Empty lists, Refresh and the observer callback all
 * trigger a rebuild. Each rebuild also updates a rounded integer series in HeightT, WidthT or
 * DepthT. Tagging marks wall nodes for value display, and the row model is chosen from the row
 * count and the Active flag of the last row.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Represents the Vis administration 'Component'
    /// </summary>
    public class VizTypeVellelioCompCabin : VizTypeVellelioCompParts3d
    {
        /// <summary>
        /// Names of the dimension entries under each part, returned by the PartHeightName,
        /// PartWidthName and PartDepthName overrides: Dz for height, Dx for width and Dy for depth.
        /// </summary>
        public const string PartHeightNameConst = "Dz";
        public const string PartWidthNameConst = "Dx";
        public const string PartDepthNameConst= "Dy";
        /// <summary>
        /// name of the boolean
        /// </summary>
        public const string PartActivName = "Active";
        /// <summary>
        /// Short names of the cell and wall nodes under the dynamic node; cells are returned as the
        /// data node, walls are tagged separately in SetComponentTags.
        /// </summary>
        public const string CellsNodeName = "CabinCells";
        public const string WallsNodeName = "CabinWalls";
        /// <summary>
        /// Unit category of the part dimensions, taken from the first cell's height; it stays null
        /// and is retried on each recalculation until that height node has a category.
        /// </summary>
        private UnitCategory _partsCategory;

        public override string PartHeightName
        {
            get { return PartHeightNameConst; }
        }

        public override string PartWidthName
        {
            get { return PartWidthNameConst; }
        }

        public override string PartDepthName
        {
            get { return PartDepthNameConst; }
        }

        public override string DataNodeShortName
        {
            get { return CellsNodeName; }
        }

        public string DataNodeShortNameWalls
        {
            get { return WallsNodeName; }
        }

        /// <summary>
        /// Fixed layer count; RecalculateDepth sums depth over exactly these three layers at row 0,
        /// column 0.
        /// </summary>
        public override int LayersCount
        {
            get { return 3; }
        }

        public VizTypeVellelioCompCabin(string typeId, string componentId)
            : base(typeId, componentId)
        {
        }

        public override void SetComponentTags()
        {
            // Every direct child of the walls node gets the value display tag, and the walls node
            // itself gets the Parts tag, before the base class adds its own tags.
            VizTypeNode wallParts = GetVizTypeByPathname(@"Dynamic node\"+DataNodeShortNameWalls) as VizTypeNode;
            if (wallParts != null)
            {
                foreach (VizTypeBase child in wallParts.Nodes.Values)
                {
                    child.RegisterTag(DisplayAsValueTag);
                }
            }
            if (WallPartsNode != null)
            {
                WallPartsNode.RegisterTag("Parts");
            }
            base.SetComponentTags();
        }

        public VizTypeNode WallPartsNode
        {
            get { return GetVizTypeByPathname(DynamicNodeName+DataNodeShortNameWalls) as VizTypeNode; }
        }

        public override VizTypeVellelioCompParts3d.ComponentRowsModels ComponentRowsModel
        {
            get
            {
                // Three rows give the 1-row model. Four rows give the 3-row model only when the
                // part at the last row, column 0, is Active, else the 2-row model; any other count
                // gives the 2-row model. Example: PartRows 4 with Active false on row 3 returns
                // _2RowModel. For counts other than 4, short-circuit evaluation skips the Active
                // lookup.
                if (PartRows == 3)
                {
                    return ComponentRowsModels._1RowModel;
                }
                else
                {
                    PartPositionPhysical partPos = new PartPositionPhysical(PartRows - 1, 0, 0);
                    if (PartRows == 4 && GetPartActive(partPos))
                    {
                        return ComponentRowsModels._3RowModel;
                    }
                    else
                    {
                        return ComponentRowsModels._2RowModel;
                    }
                }
            }
        }

        public override void Refresh(VizTypeBase source)
        {
            // Recalculation runs after the base refresh, so the dimension lists are rebuilt from
            // the part values as they stand after it.
            base.Refresh(source);
            RecalculateDimensions();
        }

        /// <summary>
        /// Builds the Active path under the cells data node, resolves it for the given row and
        /// column at sub-level 0, and turns on change propagation for the node found. It returns
        /// true only when the node exists, holds at least one value and its first value converts to
        /// true; a missing node or an empty value list gives false.
        /// </summary>
        public override bool GetPartActive(PartPositionPhysical partPos)
        {
            string pathname = base.DataNodeLongName + @"\"+PartActivName;
            pathname = GetPartPathname(pathname, partPos.Row, partPos.Colomn,0);
            VizTypeSingle active = GetVizTypeByPathname(pathname) as VizTypeSingle;
            if (active != null)
            {
                active.PropagateChanges(true);
            }
            return active != null && active.Value.Count > 0 && Convert.ToBoolean(active.Value[0]);
        }

        public override IBindingList Height
        {
            get
            {
                // Each dimension getter rebuilds all six lists when its own list is empty, so the
                // first read triggers RecalculateDimensions. If IterationsCount is 0 the lists
                // stay empty and every read recalculates again.
                if (_Height.Count == 0)
                {
                    RecalculateDimensions();
                }
                return _Height;
            }
        }

        public override IBindingList Width
        {
            get
            {
                if (_Width.Count == 0)
                {
                    RecalculateDimensions();
                }
                return _Width;
            }
        }

        public override IBindingList Depth
        {
            get
            {
                if (_Depth.Count == 0)
                {
                    RecalculateDimensions();
                }
                return _Depth;
            }
        }

        public override IBindingList OrigHeight
        {
            get
            {
                if (_OrigHeight.Count == 0)
                {
                    RecalculateDimensions();
                }
                return _OrigHeight;
            }
        }

        public override IBindingList OrigWidth
        {
            get
            {
                if (_OrigWidth.Count == 0)
                {
                    RecalculateDimensions();
                }
                return _OrigWidth;
            }
        }

        public override IBindingList OrigDepth
        {
            get
            {
                if (_OrigDepth.Count == 0)
                {
                    RecalculateDimensions();
                }
                return _OrigDepth;
            }
        }

        #region private

        /// <summary>
        /// Current and original values per dimension; after a recalculation each list holds
        /// IterationsCount copies of one summed total.
        /// </summary>
        private BindingList<float> _Height = new BindingList<float>();
        private BindingList<float> _Width = new BindingList<float>();
        private BindingList<float> _Depth = new BindingList<float>();

        private BindingList<float> _OrigHeight = new BindingList<float>();
        private BindingList<float> _OrigWidth = new BindingList<float>();
        private BindingList<float> _OrigDepth = new BindingList<float>();

        private void RecalculateDimensions()
        {
            // The unit category is taken from the height of the part at row 0, column 0, layer 0,
            // and this component is registered with that category's current unit.
            if (_partsCategory == null)
            {
                // Lets read dimension unit from the first cell (element)
                VizTypeSingle h0 = GetPartHeight(new PartPositionPhysical(0,0,0),0);
                if (h0 != null && h0.UnitCategory != null)
                {
                    _partsCategory = h0.UnitCategory;
                    _partsCategory.CurrentUnit.Register(this);
                }
            }
            // Height, width and depth are rebuilt in this order; each reads only part values, so
            // none depends on another's result.
            RecalculateHeight();
            RecalculateWidth();
            RecalculateDepth();
        }

        private void RecalculateHeight()
        {
            // Lets stop events temporarily
            bool eventsStateC = _Height.RaiseListChangedEvents;
            bool originalEventsStateC = _OrigHeight.RaiseListChangedEvents;
            // Change events are switched off while the lists are cleared and refilled, and the
            // saved states are restored at the end, so listeners get one reset instead of one
            // event per item.
            _Height.RaiseListChangedEvents = false;
            _Height.Clear();
            _OrigHeight.RaiseListChangedEvents = false;
            _OrigHeight.Clear();

            float height = 0;
            float origHeight = 0;
            VizTypeSingle h = null;

            // Height is the sum over all columns of row 0, layer 0; a missing part or one with no
            // values adds nothing. Example: two columns with heights 1.5 and 2.0 give 3.5, and
            // with IterationsCount 3 _Height becomes [3.5, 3.5, 3.5].
            for (int column = 0; column < this.PartColomns; column++)
            {
                PartPositionPhysical p = new PartPositionPhysical(0,column,0);
                h = GetPartHeight(p,0);
                if (h != null)
                {
                    if (h.Value.Count > 0)
                    {
                        height += Convert.ToSingle(h.Value[0]);
                        // OrigValue is read at index 0 whenever Value has an entry, so each part
                        // with a current value needs an original value as well.
                        origHeight += Convert.ToSingle(h.OrigValue[0]);
                    }
                }
            }
            // add as much as required
            for (int iIteration = 0; iIteration < IterationsCount; iIteration++)
            {
                _Height.Add(height);
                _OrigHeight.Add(origHeight);
            }
            // Set a viz value type for unity tracking
            if (h != null)
            {
                // h holds the lookup from the last column only, so the tracking value is created
                // or updated only when that last lookup found a part. It is created once with
                // parent, unit and unit category, and later calls only replace its series.
                if (HeightT == null)
                {
                    VizTypeLong h0 = new VizTypeLong();
                    h0.ID = "Height";
                    h0.Name = "Height";
                    h0.Parent = GetVizTypeByPathname(DynamicNodeName);
                    // Convert.ToInt32 rounds each float to the nearest integer, ties to even: an
                    // original height of 3.5 becomes 4 and 2.5 becomes 2.
                    h0.SetSeries(_OrigHeight.ToList<float>().ConvertAll<int>(el =>Convert.ToInt32(el)).ToArray());
                    h0.OrigUnit = h.OrigUnit;
                    h0.AssignUnitCategory();
                    HeightT = h0;
                }
                else
                {
                    (HeightT as VizTypeLong).SetSeries(_OrigHeight.ToList<float>().ConvertAll<int>(el => Convert.ToInt32(el)).ToArray());
                }
            }

            _Height.RaiseListChangedEvents = eventsStateC;
            // ResetBindings raises a single reset notification once events are enabled again.
            _Height.ResetBindings();

            _OrigHeight.RaiseListChangedEvents = originalEventsStateC;
            _OrigHeight.ResetBindings();
        }

        private void RecalculateWidth()
        {
            // Lets stop events temporarily
            bool eventsStateC = _Width.RaiseListChangedEvents;
            _Width.RaiseListChangedEvents = false;
            _Width.Clear();
            bool originalEventsStateC = _OrigWidth.RaiseListChangedEvents;
            _OrigWidth.RaiseListChangedEvents = false;
            _OrigWidth.Clear();

            float width = 0;
            float origWidth = 0;
            VizTypeSingle v = null;

            // Width is the sum over all rows at column 0, layer 0, mirroring the height sum over
            // columns.
            for (int row = 0; row < this.PartRows; row++)
            {
                PartPositionPhysical p = new PartPositionPhysical(row,0,0);
                v = GetPartWidth(p,0);
                if (v != null)
                {
                    if (v.Value.Count > 0)
                    {
                        width += Convert.ToSingle(v.Value[0]);
                        origWidth += Convert.ToSingle(v.OrigValue[0]);
                    }
                }
            }
            // add as much as required
            for (int iIteration = 0; iIteration < IterationsCount; iIteration++)
            {
                _Width.Add(width);
                _OrigWidth.Add(origWidth);
            }
            // Set a viz value type for unity tracking
            if (v != null)
            {
                if (WidthT == null)
                {
                    VizTypeLong v0 = new VizTypeLong();
                    v0.ID = "Width";
                    v0.Name = "Width";
                    v0.Parent= GetVizTypeByPathname(DynamicNodeName);
                    v0.SetSeries(_OrigWidth.ToList<float>().ConvertAll<int>(el => Convert.ToInt32(el)).ToArray());
                    v0.OrigUnit = v.OrigUnit;
                    v0.AssignUnitCategory();
                    WidthT = v0;
                }
                else
                {
                    (WidthT as VizTypeLong).SetSeries(_OrigWidth.ToList<float>().ConvertAll<int>(el => Convert.ToInt32(el)).ToArray());
                }
            }


            _Width.RaiseListChangedEvents = eventsStateC;
            _Width.ResetBindings();

            _OrigWidth.RaiseListChangedEvents = originalEventsStateC;
            _OrigWidth.ResetBindings();
        }

        private void RecalculateDepth()
        {
            // Lets stop events temporarily
            bool eventsStateC = _Depth.RaiseListChangedEvents;
            _Depth.RaiseListChangedEvents = false;
            _Depth.Clear();
            bool originalEventsStateC = _OrigDepth.RaiseListChangedEvents;
            _OrigDepth.RaiseListChangedEvents = false;
            _OrigDepth.Clear();

            float depth = 0;
            float origDepth = 0;
            VizTypeSingle v = null;

            // Depth sums the three layers at row 0, column 0.
            for (int layer = 0; layer < this.LayersCount; layer++)
            {
                PartPositionPhysical p = new PartPositionPhysical(0,0,layer );
                v = GetPartDepth(p,0);
                if (v != null)
                {
                    if (v.Value.Count > 0)
                    {
                        depth += Convert.ToSingle(v.Value[0]);
                        origDepth += Convert.ToSingle(v.OrigValue[0]);
                    }
                }
            }

            for (int iIteration = 0; iIteration < IterationsCount; iIteration++)
            {
                _Depth.Add(depth);
                _OrigDepth.Add(origDepth);
            }
            // Set a viz value type for unity tracking
            if (v != null)
            {
                if (DepthT == null)
                {
                    VizTypeLong v0 = new VizTypeLong();
                    v0.ID = "Depth";
                    v0.Name = "Depth";
                    v0.Parent = GetVizTypeByPathname(DynamicNodeName);
                    // Unlike height and width, the new depth tracker also gets the rounded total
                    // depth added to OrigValue before its series is set.
                    v0.OrigValue.Add(Convert.ToInt32(origDepth));
                    v0.SetSeries(_OrigDepth.ToList<float>().ConvertAll<int>(el => Convert.ToInt32(el)).ToArray());
                    v0.OrigUnit = v.OrigUnit;
                    v0.AssignUnitCategory();
                    DepthT = v0;
                }
                else
                {
                    (DepthT as VizTypeLong).SetSeries(_OrigDepth.ToList<float>().ConvertAll<int>(el => Convert.ToInt32(el)).ToArray());
                }
            }

            _Depth.RaiseListChangedEvents = eventsStateC;
            _Depth.ResetBindings();

            _OrigDepth.RaiseListChangedEvents = originalEventsStateC;
            _OrigDepth.ResetBindings();
        }


        public override void ObservableChangedCallback(object sender)
        {
            // Rebuilds all dimension lists whenever the observer callback fires.
            RecalculateDimensions();
        }
        #endregion
    }

}
