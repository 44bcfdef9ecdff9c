/*
 * Oil cooler variant that reads each part's inner flow characteristic from the PrandtlVsReyNoI
 * dynamic node and caches it by row and column. When that node is absent, it defers to the base
 * cooler's inner Reynolds lookup.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompOilCooler : VizTypeVellelioCompCooler
    {
        public const string PrandtlVsReyNoIName = @"Dynamic node\RadiatorParts\PrandtlVsReyNoI";
        public VizTypeVellelioCompOilCooler(string typeId, string componentId)
            : base(typeId, componentId)
        {
        }

        /// <summary>
        /// Per-part cache and its parent node for the PrandtlVsReyNoI values.
        /// </summary>
        private Matrix<VizTypeSingle> _innerFlocCharacteristic = new Matrix<VizTypeSingle>();
        private VizTypeBase _innerFlocCharacteristicNode;

        /// <summary>
        /// Inner flow characteristic of a part, taken from the Prandtl vs. Reynolds node;
        /// falls back to the base characteristic when that node is missing.
        /// </summary>
        /// <param name="row">part row</param>
        /// <param name="col">part column</param>
        public override VizTypeSingle GetFlowCharacteristicIM(int row, int col)
        {
            if (_innerFlocCharacteristic[row, col] == null)
            {
                if (_innerFlocCharacteristicNode == null)
                {
                    _innerFlocCharacteristicNode = GetVizTypeByPathname(PrandtlVsReyNoIName);
                }
                if (_innerFlocCharacteristicNode != null)
                {
                    VizTypeBase v = _innerFlocCharacteristicNode.GetVizTypeByPathname(GeneratePartName(row, col));
                    if (v != null)
                    {
                        v.PropagateChanges(true);
                    }
                    _innerFlocCharacteristic[row, col] = v as VizTypeSingle;
                }
                else
                {
                    // While the node is missing, it is looked up again on every call, and the base
                    // result is not stored in this cache.
                    return base.GetFlowCharacteristicIM(row, col);
                }
            }
            return _innerFlocCharacteristic[row, col];
        }

        public override void Refresh(VizTypeBase source)
        {
            // The cache is emptied before base.Refresh because the base refresh refills caches
            // through the virtual GetFlowCharacteristicIM, which writes into this new matrix.
            _innerFlocCharacteristic = new Matrix<VizTypeSingle>();
            base.Refresh(source);
        }
    }
}
