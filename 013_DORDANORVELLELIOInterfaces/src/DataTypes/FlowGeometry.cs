using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
        /// <summary>
        /// Geometry of the flow consisting of CrossSection Area, HydraulicPath and CharacteristicLength
        /// </summary>
    public class FlowGeometry
    {
        /// <summary>
        /// The constructor order is cross section, characteristic length, then hydraulic path; two
        /// Length arguments sit next to each other, so mixing them up would compile silently.
        /// </summary>
        public FlowGeometry(Area crossSection, Length characteristicLength, Length hydraulicPath)
        {
            CrossSection = crossSection;
            CharacteristicLength = characteristicLength;
            HydraulicPath = hydraulicPath;
        }

        /// <summary>
        /// Cross section area of the flow
        /// </summary>
        public readonly Area CrossSection;

        /// <summary>
        /// Characteristic length of the flow
        /// </summary>
        public readonly Length CharacteristicLength;

        /// <summary>
        /// Hydraulic Path of the flow
        /// </summary>
        public readonly Length HydraulicPath;
    }
}
