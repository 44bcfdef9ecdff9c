/*
 * Exposes a cooler's measurement and per-part data under the RadiatorParts data node. This covers
 * static Reynolds and Nusselt measurement nodes in 2D and 3D form, and dynamic per-part Reynolds
 * inside, Reynolds outside and Nusselt values. Per-part value nodes are looked up by generated
 * part names and cached in Matrix caches, while the binding-list matrices are rebuilt only when
 * the part grid changes size. The grid size comes from parsing the IDs of the height parts.
 * Refresh clears every cache and then refills the per-part caches through InializeDataCache, which
 * CompleteDataInitalization also calls.
 */
using DORDANOR.VELLELIO.Lab.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompCooler : VizTypeVellelioCompParts
    {
        /// <summary>
        /// Default pathname for Static Node for 2D measurments
        /// Vis administration
        /// </summary>
        /// <see cref="MeasReynoldsI"/>
        public const string MeasReynoldsI2d = @"Static node\ReyVsNuss2dParInside";
        /// <summary>
        /// Default pathname for Static Node for 2D measurments
        /// Vis administration
        /// </summary>
        /// <seealso cref="MeasReynoldsO"/>
        public const string MeasReynoldsO2d = @"Static node\ReyVsNuss2dParOutside";

        #region 3D 
        private const string measReynoldsI3d = @"Static node\ReyVsNuss3d\ReyNoInner";
        private const string measReynoldsO3d = @"Static node\ReyVsNuss3d\ReyNoOuter";
        private const string measNusselt3d = @"Static node\ReyVsNuss3d\NusseltNo";

        /// <summary>
        /// Per-part caches of the inner Reynolds, outer Reynolds and Nusselt nodes, filled on first
        /// access by row and column and replaced with empty matrices on Refresh.
        /// </summary>
        private Matrix<VizTypeSingle> partReIM = new Matrix<VizTypeSingle>();
        private Matrix<VizTypeSingle> partReOM = new Matrix<VizTypeSingle>();
        private Matrix<VizTypeSingle> partNuss = new Matrix<VizTypeSingle>();
        #endregion

        /// <summary>
        /// Binding-list matrices kept between reads of the Operating properties and rebuilt by
        /// UpdatePartsMatrix when the grid size changes.
        /// </summary>
        private VizMatrix<IBindingList> _operatingReynoldsI;
        private VizMatrix<IBindingList> _operatingReynoldsO;

        public VizTypeVellelioCompCooler(string typeId, string componentId)
            : base(typeId, componentId)
        {
        }

        public override string DataNodeShortName
        {
            get { return "RadiatorParts"; }
        }

        /// <summary>
        /// Values parts matrix of Reynolds number flow inside the tubes
        /// </summary>
        public IEnumerable<VizTypeBase> MeasReynoldsI
		{
			// Requires the 2D static node to exist as a VizTypeNode; otherwise the as-cast yields
			// null and reading Nodes throws.
			get { return (GetVizTypeByPathname(MeasReynoldsI2d) as VizTypeNode).Nodes.Values; }
		}
		public IEnumerable<VizTypeBase> MeasReynoldsO
		{
			get { return (GetVizTypeByPathname(MeasReynoldsO2d) as VizTypeNode).Nodes.Values; }
		}

        /// <summary>
        /// The 3D properties return null when the path is missing or the node there is not a
        /// VizTypeArray.
        /// </summary>
        public VizTypeArray MeasReynoldsI3d
        {
            get { return GetVizTypeByPathname(measReynoldsI3d) as VizTypeArray; }
        }

        public VizTypeArray MeasReynoldsO3d
        {
            get { return GetVizTypeByPathname(measReynoldsO3d) as VizTypeArray; }
        }

        public VizTypeArray MeasNusseltO3d
        {
            get { return GetVizTypeByPathname(measNusselt3d) as VizTypeArray; }
        }

		#region DynamicNodes
	    /// <summary>
	    /// Default path is the dynamic node name, then RadiatorParts, then ReyNoInner; being
	    /// virtual, an override changes where both OperatingReynoldsI and GetFlowCharacteristicIM
	    /// look.
	    /// </summary>
	    public virtual string ReynoldsNoIMPartsName
        {
            get { return DynamicNodeName + DataNodeShortName + @"\ReyNoInner"; }
        }

        /// <summary>
        /// value measurements for Reynolds number on the inside of the tubes of radiator device
        /// </summary>
        public VizMatrix<IBindingList> OperatingReynoldsI
        {
            get
            {
                // Reassigning the field keeps a rebuilt matrix for the next read; an unchanged
                // grid returns the same instance.
                _operatingReynoldsI = UpdatePartsMatrix(ReynoldsNoIMPartsName, _operatingReynoldsI);
                return _operatingReynoldsI;
            }
        }

        public virtual string ReynoldsNoOMPartsName
        {
            get { return DynamicNodeName + DataNodeShortName + @"\ReyNoOuter"; }
        }

        /// <summary>
        /// value measurements for Reynolds number on the outside of the tubes
        /// </summary>
        public VizMatrix<IBindingList> OperatingReynoldsO
        {
            get
            {
                _operatingReynoldsO = UpdatePartsMatrix(ReynoldsNoOMPartsName, _operatingReynoldsO);
                return _operatingReynoldsO;
            }
        }

        public virtual string NusseltNoPartsName
        {
            get { return DynamicNodeName + DataNodeShortName + NusseltNoPartsNameWk; }
        }
        private const string NusseltNoPartsNameWk = @"\NusseltNo";

        /// <summary>
        /// Vector set matching no of parts in the component, holding data for the Nusselt no.
        /// </summary>
        public VizMatrix<IBindingList> OperatingNusseltO
        {
            get
            {
                _operatingNusseltO = UpdatePartsMatrix(NusseltNoPartsName, _operatingNusseltO);
                return _operatingNusseltO;
            }
        }
        #endregion

        #region private
        private VizMatrix<IBindingList> _operatingNusseltO;

        /// <summary>
        /// Reuses the given matrix when its size equals the current row and column counts.
        /// Otherwise it builds a new one and fills each cell with the part list at that row and
        /// column, layer 0. Example: height parts [1,1] through [2,3] give 2 rows and 3 columns, so
        /// six lists are fetched. A null input always builds a new matrix.
        /// </summary>
        private VizMatrix<IBindingList> UpdatePartsMatrix(string pathname, VizMatrix<IBindingList> matrix)
        {
            int iRowCount = GetPartsRowCount();
            int iColCount = GetPartsColomnCount();
            if (matrix == null || matrix.CountCols != iColCount || matrix.CountRows != iRowCount)
            {
                matrix = new VizMatrix<IBindingList>(iRowCount, iColCount);
                for (int iRow = 0; iRow < iRowCount; iRow++)
                {
                    for (int iCol = 0; iCol < iColCount; iCol++)
                    {
                        matrix[iRow, iCol] = GetPartList(pathname, new PartPositionPhysical(iRow, iCol, 0));
                    }
                }
            }
            return matrix;
        }

        /// <summary>
        /// Parent nodes of the three per-part sets, resolved once on first use and cleared on
        /// Refresh.
        /// </summary>
        private VizTypeBase _reImNode;
        private VizTypeBase _reOmNode;
        private VizTypeBase _nussetlNode;

        /// <summary>
        /// Returns the cached inner Reynolds node of a part, resolving it on first use and
        /// switching on change propagation for it. A missing part caches null, so its lookup
        /// repeats on later calls. The ReyNoInner node must exist, since the child lookup is called
        /// on it directly.
        /// </summary>
        public virtual VizTypeSingle GetFlowCharacteristicIM(int row, int col)
        {
            if (partReIM[row, col] == null)
            {
                if (_reImNode == null)
                {
                    _reImNode = GetVizTypeByPathname(this.ReynoldsNoIMPartsName);
                }
                VizTypeBase v = _reImNode.GetVizTypeByPathname(GeneratePartName(row, col));
                if (v != null)
                {
                    v.PropagateChanges(true);
                }
                partReIM[row, col] = v as VizTypeSingle;
            }
            return partReIM[row, col];
        }

        /// <summary>
        /// Same caching pattern as GetFlowCharacteristicIM, for the outer Reynolds number under
        /// ReyNoOuter.
        /// </summary>
        public VizTypeSingle GetPartReOM(int row, int col)
        {
            if (partReOM[row, col] == null)
            {
                if (_reOmNode == null)
                {
                    _reOmNode = GetVizTypeByPathname(this.ReynoldsNoOMPartsName);
                }
                VizTypeBase v = _reOmNode.GetVizTypeByPathname(GeneratePartName(row, col));
                if (v != null)
                {
                    v.PropagateChanges(true);
                }
                partReOM[row, col] = v as VizTypeSingle;
            }
            return partReOM[row, col];
        }

        /// <summary>
        /// Same caching pattern again, for the Nusselt number under NusseltNo.
        /// </summary>
        public VizTypeSingle GetPartNuss(int row, int col)
        {
            if (partNuss[row, col] == null)
            {
                if (_nussetlNode == null)
                {
                    _nussetlNode = GetVizTypeByPathname(this.NusseltNoPartsName);
                }
                VizTypeBase v = _nussetlNode.GetVizTypeByPathname(GeneratePartName(row, col));
                if (v != null)
                {
                    v.PropagateChanges(true);
                }
                partNuss[row, col] = v as VizTypeSingle;
            }
            return partNuss[row, col];
        }

        /// <summary>
        /// Ignores the row of partPos and subComponentLevel: it scans the rows of the given column
        /// from the top and returns the first height node found, with change propagation on, or
        /// null when the column has none. Example: if row 0 of column 1 has no height but row 1
        /// has, row 1's node is returned.
        /// </summary>
        public override VizTypeSingle GetPartHeight(PartPositionPhysical partPos, int subComponentLevel)
        {
            string pathname = base.DataNodeLongName + PartsNodeHeightName;
            for (int iRow = 0; iRow < this.PartRows; iRow++)
            {
                PartPositionPhysical p = new PartPositionPhysical(iRow, partPos.Colomn, partPos.Layer);
                VizTypeSingle v = GetVizTypeByPathname(GetPartPathname(pathname, p.Row, p.Colomn)) as VizTypeSingle;
                if (v != null)
                {
                    v.PropagateChanges(true);
                    return v;
                }
            }
            return null;
        }

        /// <summary>
        /// Mirrors GetPartHeight across columns: returns the first width node found in the given
        /// row, ignoring the column of partPos.
        /// </summary>
        public override VizTypeSingle GetPartWidth(PartPositionPhysical partPos, int subComponentLevel)
        {
            string pathname = base.DataNodeLongName + PartsNodeWidthName;
            for (int iCol = 0; iCol < this.PartColomns; iCol++)
            {
                PartPositionPhysical p = new PartPositionPhysical(partPos.Row, iCol, partPos.Layer);
                VizTypeSingle v = GetVizTypeByPathname(GetPartPathname(pathname, p.Row, p.Colomn)) as VizTypeSingle;
                if (v != null)
                {
                    v.PropagateChanges(true);
                    return v;
                }
            }
            return null;
        }

        /// <summary>
        /// Row count is the largest zero-based row among the height part IDs plus one, and the
        /// column count below works the same way. With no height parts, Max on the empty sequence
        /// throws InvalidOperationException.
        /// </summary>
        protected override int GetPartsRowCount()
        {
            return (from el in GetPartHeights() select PartID2Position(el.ID).Row).Max() + 1;
        }

        protected override int GetPartsColomnCount()
        {
            return (from el in GetPartHeights() select PartID2Position(el.ID).Colomn).Max() + 1;
        }

        /// <summary>
        /// Splits a part ID on brackets and commas, trims each piece and converts each one-based
        /// number to zero-based: [2,3] gives row 1, column 2, layer 0. With three numbers the third
        /// becomes the column and the second the layer, so [2,3,4] gives row 1, column 3, layer 2.
        /// A single number fails at the second index, a non-number throws FormatException, and four
        /// or more throw ArgumentException.
        /// </summary>
        private PartPositionPhysical PartID2Position(string partId)
        {
            string[] cxx = (from el in partId.Split("[,]".ToCharArray(), StringSplitOptions.RemoveEmptyEntries) select el.Trim()).ToArray();
            int x = int.Parse(cxx[0]) - 1;
            int y = int.Parse(cxx[1]) - 1;
            switch (cxx.Length)
            {
                case 2:
                    return new PartPositionPhysical(x, y, 0);
                case 3:
                    int z = cxx.Length > 2 ? int.Parse(cxx[2]) - 1 : 0;
                    return new PartPositionPhysical(x, z, y);
                default:
                    throw new ArgumentException(partId);
            }
        }

        private IEnumerable<VizTypeBase> GetPartHeights()
        {
            // The direct cast below throws if the node at this path is not a VizTypeNode.
            string pathname = base.DataNodeLongName + PartsNodeHeightName;
            return ((VizTypeNode)GetVizTypeByPathname(pathname)).Nodes.Values;
        }

        public override void Refresh(VizTypeBase source)
        {
            // The base refresh runs before the caches are cleared and refilled, so the refill
            // reads the refreshed tree.
            base.Refresh(source);

            partReIM = new Matrix<VizTypeSingle>();
            partReOM = new Matrix<VizTypeSingle>();
            partNuss = new Matrix<VizTypeSingle>();
            _reImNode = null;
            _reOmNode = null;
            _nussetlNode = null;
            _operatingReynoldsI = null;
            _operatingReynoldsO = null;
            _operatingNusseltO = null;

            // Refills the per-part caches right away instead of waiting for the first read.
            InializeDataCache();
        }

        public override void CompleteDataInitalization()
        {
            base.CompleteDataInitalization();

            InializeDataCache();
        }

        /// <summary>
        /// some data vis ,which are used any case are serring as cache and loaded in advance
        /// simplifies code for display
        /// </summary>
        private void InializeDataCache()
        {
            // Visits every part in the grid and resolves its Nusselt, inner Reynolds and outer
            // Reynolds nodes, filling the three caches; the counts come from the height part IDs,
            // so this throws when there are none.
            int iRowCount = GetPartsRowCount();
            int iColCount = GetPartsColomnCount();
            
            for (int iRow = 0; iRow < iRowCount; iRow++)
            {
                for (int iCol = 0; iCol < iColCount; iCol++)
                {
                    GetPartNuss(iRow, iCol);
                    GetFlowCharacteristicIM(iRow, iCol);
                    GetPartReOM(iRow, iCol);
                }
            }
        }
		#endregion
    }
}
