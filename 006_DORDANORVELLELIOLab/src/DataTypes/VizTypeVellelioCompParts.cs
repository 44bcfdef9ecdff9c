/*
 * Models a component whose data is a grid of parts named "[row,col]", 1-based in names and 0-based
 * in code. Part heights and widths are single series under DataNodeLongName plus "\Height" or
 * "\Width". Row and column counts are found by probing part names until a lookup fails, then
 * cached until Refresh recomputes them. Names for indices 0 to 99 come from a static table shared
 * by all instances.
 */
using Dordanor.Diagnostics;
using Dordanor.Multilingual;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media.Media3D;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompParts : VizTypeVellelioComponent
    {
        public const string PartsNodeNameConst = "Parts";
        private int _partRows;
        private int _partColomns;
        protected const string OpenningSquareBracket = "[";
        protected const string ClosingSquareBracket = "]";
        protected const string Coma = ",";
        /// <summary>
        /// A 100 by 100 table filled once by the static constructor.
        /// </summary>
        private static string[,] PartNames;

        /// <summary>
        /// The leading backslash lets this be appended directly to DataNodeLongName.
        /// </summary>
        public virtual string PartsNodeHeightName { get { return @"\Height"; } }
        public virtual string PartsNodeWidthName { get { return @"\Width"; } }

        public override string DataNodeShortName { get { return PartsNodeNameConst; } }

        public virtual int LayersCount { get { return 1; } }

        public VizTypeVellelioCompParts(string typeId, string componentId) :
             base(typeId, componentId)
        {
        }

        /// <summary>
        /// Every child of the data node gets DisplayAsValueTag and the parts node gets the "Parts"
        /// tag, before the base tags are set.
        /// </summary>
        public override void SetComponentTags()
        {
            var parts = GetVizTypeByPathname(DataNodeLongName) as VizTypeNode;
            if (parts != null)
            {
                foreach (var child in parts.Nodes.Values)
                {
                    child.RegisterTag(DisplayAsValueTag);
                }
            }
            if(PartsNode != null)
            {
                PartsNode.RegisterTag(PartsNodeNameConst);
            }
            base.SetComponentTags();
        }
        public VizTypeNode PartsNode
        {
            get { return GetVizTypeByPathname(DynamicNodeName + DataNodeShortName) as VizTypeNode; }
        }
        public virtual string HeightName { get { return @"Dynamic node\Height"; } }
        /// <summary>
        /// Unlike OrigHeight, this assigns the unit category first and returns Value rather than
        /// OrigValue.
        /// </summary>
        public virtual IBindingList Height
        {
            get
            {
                var height = GetVizTypeByPathname(HeightName) as VizTypeSingle;
                if (height != null)
                {
                    height.AssignUnitCategory();
                    height.PropagateChanges(true);
                    return height.Value;
                }
                else
                {
                    return null;
                }
            }
        }
        public virtual IBindingList OrigHeight
        {
            get
            {
                var height = GetVizTypeByPathname(HeightName) as VizTypeSingle;
                if (height != null)
                {
                    height.PropagateChanges(true);
                    return height.OrigValue;
                }
                else
                {
                    return null;
                }
            }
        }
        public virtual string WidthName { get { return @"Dynamic node\Width"; } }
        public virtual IBindingList Width
        {
            get
            {
                var width = GetVizTypeByPathname(WidthName) as VizTypeSingle;
                if (width != null)
                {
                    width.AssignUnitCategory();
                    width.PropagateChanges(true);
                    return width.Value;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Only checks that both height and width nodes exist as VizTypeSingle. Their series may
        /// still be empty.
        /// </summary>
        public virtual bool HasArea
        {
            get
            {
                var height = OrigHeight;
                var width = OrigWidth;
                if(height == null || width == null)
                {
                    return false;
                }
                return true;
            }
        }        

        public virtual IBindingList OrigWidth
        {
            get
            {
                var width = GetVizTypeByPathname(WidthName) as VizTypeSingle;
                if (width != null)
                {
                    width.PropagateChanges(true);
                    return width.OrigValue;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Zero means not yet computed, so a component with no parts probes again on every read.
        /// </summary>
        public virtual int PartRows
        {
            get
            {
                if (_partRows == 0)
                {
                    _partRows = GetPartsRowCount();
                }
                return _partRows;
            }
        }

        public virtual int PartColomns
        {
            get
            {
                if (_partColomns == 0)
                {
                    _partColomns = GetPartsColomnCount();
                }
                return _partColomns;
            }
        }
        
        /// <summary>
        /// subComponentLevel is not used at this level. Row 0, column 1 resolves DataNodeLongName +
        /// "\Height\[1,2]".
        /// </summary>
        public virtual VizTypeSingle GetPartHeight(PartPositionPhysical partPos, int subComponentLevel)
        {
            string pathname = DataNodeLongName + PartsNodeHeightName;
            var t = GetVizTypeByPathname(GetPartPathname(pathname, partPos.Row, partPos.Colomn));
            if (t != null)
            {
                t.PropagateChanges(true);
            }
            return t as VizTypeSingle;
        }

        public virtual VizTypeSingle GetPartWidth(PartPositionPhysical partPos, int subComponentLevel)
        {
            string pathname = DataNodeLongName + PartsNodeWidthName;
            var t = GetVizTypeByPathname(GetPartPathname(pathname, partPos.Row, partPos.Colomn));
            if (t != null)
            {
                t.PropagateChanges(true);
            }
            return t as VizTypeSingle;
        }

        /// <summary>
        /// Example: ("X", 2, 0) gives "X\[3,1]".
        /// </summary>
        public static string GetPartPathname(string pathname, int row, int colomn)
        {
            return pathname + @"\" + GeneratePartName(row, colomn);
        }

        public virtual bool GetPartActive(PartPositionPhysical partPos)
        {
            return true;
        }

        /// <summary>
        /// Returns NaN when the part is missing or the iteration lies outside 0 to Count-1.
        /// </summary>
        public virtual double GetPartValue(VizTypeNode value, PartPositionPhysical partPos, int iteration)
        {
            var val = GetPartVariable(value, partPos);
            if (val != null && iteration >= 0 && iteration < val.Value.Count)
            {
                val.PropagateChanges(true);
                return Convert.ToDouble(val.Value[iteration]);
            }
            else
            {
                return Double.NaN;
            }
        }

        public virtual VizTypeSingle GetPartVariable(VizTypeNode value, PartPositionPhysical partPos)
        {
            if (value != null)
            {
                return value.GetVizTypeByPathname(GeneratePartName(partPos.Row, partPos.Colomn)) as VizTypeSingle;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the unit of part [1,1]. value must not be null.
        /// </summary>
        public virtual string GetPartUnit(VizTypeNode value)
        {
            var singleVar = value.GetVizTypeByPathname(GeneratePartName(0, 0)) as VizTypeSingle;
            if (singleVar != null)
            {
                return singleVar.Unit;
            }
            else
            {
                return string.Empty;
            }
        }

        static VizTypeVellelioCompParts()
        {
            PartNames = new string[100, 100];
            for (int i = 0; i < 100; i++)
            {
                for (int j = 0; j < 100; j++)
                {
                    PartNames[i, j] = OpenningSquareBracket + (i + 1) + Coma + (j + 1) + ClosingSquareBracket;
                }
            }
        }
        /// <summary>
        /// Indices outside 0 to 99 are formatted on the fly in the same format, so row -1 and
        /// column 4 give "[0,5]".
        /// </summary>
        public static string GeneratePartName(int row, int colomn)
        {
            if (0 <= row && row < 100 && 0 <= colomn && colomn < 100)
            {
                return (PartNames[row, colomn]);
            }
            else
            {
                return OpenningSquareBracket + (row + 1) + Coma + (colomn + 1) + ClosingSquareBracket;
            }
        }

        /// <summary>
        /// "[3,4]" splits into "3" and "4", giving row 2, column 3 and true. "3,4" without brackets
        /// also parses. "[3,x]" gives row 2, column -1 and false. Any count of pieces other than
        /// two leaves both at -1.
        /// </summary>
        public static bool TryParsePartName(string partName, out int row, out int colomn)
        {
            var tmp = partName.Split(new[] { OpenningSquareBracket, Coma, ClosingSquareBracket }, StringSplitOptions.RemoveEmptyEntries);
            bool successful = false;
            row = -1;
            colomn = -1;
            if (tmp.Length == 2)
            {
                successful = Int32.TryParse(tmp[0], out row);

                // Row and colomn indexes do not start with 1.
                row = row - 1;

                successful &= Int32.TryParse(tmp[1], out colomn);

                // Row and colomn indexes do not start with 1.
                colomn = colomn - 1;
            }
            return successful;
        }

        protected IBindingList GetPartList(string pathname, PartPositionPhysical partPos)
        {
            // A missing part makes .Value throw NullReferenceException, and a node of another type
            // throws InvalidCastException.
            return ((VizTypeSingle)GetVizTypeByPathname(GetPartPathname(pathname, partPos.Row, partPos.Colomn))).Value;
        }

        /// <summary>
        /// Probes widths down column 0 from row 0. If [1,1], [2,1] and [3,1] exist but [4,1] does
        /// not, the result is 3. Numbering must be contiguous.
        /// </summary>
        protected virtual int GetPartsRowCount()
        {
            int i = 0;
            while (true)
            {
                if(GetPartWidth(new PartPositionPhysical(i, 0, 0), 0) == null)
                {
                    break;
                }
                i++;
            }
            return i;
        }

        /// <summary>
        /// Probes heights along row 0, so gaps in column numbering stop the count early.
        /// </summary>
        protected virtual int GetPartsColomnCount()
        {
            int i = 0;
            while (true)
            {
                if (GetPartHeight(new PartPositionPhysical(0, i, 0), 0) == null)
                {
                    break;
                }
                i++;
            }
            return i;
        }

        /// <summary>
        /// Uses the length of the Value series of part [1,1]'s height.
        /// </summary>
        public override int IterationsCount
        {
            get
            {
                var val = GetPartHeight(new PartPositionPhysical(0, 0, 0), 0);
                if (val != null)
                {
                    return val.Value.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// The merge may add parts, so the cached counts are recomputed. OnRefreshed is skipped for
        /// VizTypeVellelioCompParts3d.
        /// </summary>
        public override void Refresh(VizTypeBase source)
        {
            base.Refresh(source);
            _partRows = GetPartsRowCount();
            _partColomns = GetPartsColomnCount();
            if (!(this is VizTypeVellelioCompParts3d))
            {
                OnRefreshed();
            }
        }

        /// <summary>
        /// subLayerCount is not used here.
        /// </summary>
        public virtual VizTypeSingle GetHeightVariable(int subLayerCount)
        {
            return GetVizTypeByPathname(HeightName) as VizTypeSingle;
        }

        public virtual VizTypeSingle GetWidthVariable(int subLayerCount)
        {
            return GetVizTypeByPathname(WidthName) as VizTypeSingle;
        }
    }
}
