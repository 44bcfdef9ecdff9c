/*
 * A pump component whose chart title comes from resources and whose measured fan data are the
 * children of "Static node\DimlessPump2d".
 */
using Dordanor.Multilingual;
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompPump : VizTypeVellelioCompPressureFlow
    {
        public const string MeasFanDataId = "DimlessPump2d";

        public VizTypeVellelioCompPump(string typeId, string componentId) : 
            base(typeId, componentId)
        {
        }

        public override string Title
        {
            get { return Resource.PumpOperatingPointsChart; }
        }
        
        /// <summary>
        /// Returns an empty list when the node is absent, so callers can enumerate without a null
        /// check.
        /// </summary>
        public override IEnumerable<VizTypeBase> MeasFanData
        {
            get
            {
                var fanData = (GetVizTypeByPathname(@"Static node\" + MeasFanDataId) as VizTypeNode);
                if (fanData != null)
                {
                    return fanData.Nodes.Values;
                }
                else
                {
                    return new List<VizTypeBase>();
                }
            }
        }

    }
}
