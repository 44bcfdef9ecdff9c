using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// Data structure holding informations for conditions of pressure difference measurement
    /// </summary>
    public class PressureDifferenceMeasurementConditions
    {
        /// <summary>
        /// Medium in which measurement of pressure difference has been performed
        /// </summary>
        public IVellelioMedium Medium { get; private set; }

        /// <summary>
        /// Reference conditions at which the measurement has been performed
        /// </summary>
        public MediumState Reference { get; private set; }

        /// <summary>
        /// Characteristic length of geometry in which measurement has been performed
        /// </summary>
        public Length CharacteristicLength { get; private set; }

        /// <summary>
        /// Cross section geometry in which measurement has been performed
        /// </summary>
        public Area CrossSection { get; private set; }

        /// <summary>
        /// Values are stored without checks; the characteristic length and the cross section are
        /// independent of each other.
        /// </summary>
        public PressureDifferenceMeasurementConditions(IVellelioMedium medium, MediumState reference, Length characteristicLength, Area crossSection)
        {
            Medium = medium;
            Reference = reference;
            CharacteristicLength = characteristicLength;
            CrossSection = crossSection;
        }
    }
}
