using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Describes a two dimensional relationship between, volumetric flow
    /// rate and pressure of the fan as a whole. 
    /// </summary>
    public class VizTypeVellelioCompFan : VizTypeVellelioCompPressureFlow
    {
        /// <summary>
        /// Default pathname for Static Node for 2D measurments
        /// Vis administration
        /// </summary>
        /// <see cref="MeasFanData"/>
        public const string MeasFanDataId = @"Static node\DimlessFan2d";

		public VizTypeVellelioCompFan(string typeId, string componentId) : base(typeId, componentId)
		{
		}

        /// <summary>
        /// Title of the fan operating points chart;
        /// it returns multi text resource based on current user language
        /// </summary>
        public override string Title
        {
            get { return Dordanor.Multilingual.Resource.FanOperatingPointsChart; }
        }


        /// <summary>
        /// child nodes of the static fan data node
        /// </summary>
        public override IEnumerable<VizTypeBase> MeasFanData
        {
            // Children of the static dimensionless fan node, listed in the order the node holds
            // them.
            get { return (GetVizTypeByPathname(MeasFanDataId) as VizTypeNode).Nodes.Values; }
        }
    }
}
