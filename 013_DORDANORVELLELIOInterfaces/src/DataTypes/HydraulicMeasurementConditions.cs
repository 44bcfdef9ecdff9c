using DORDANOR.VELLELIO.DynamicSolver.Interfaces;
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// Basic object representing conditions of hydraulic measurement
    /// </summary>
    public class HydraulicMeasurementConditions : IHydraulicMeasurementConditions
    {
        /// <summary>
        /// Conditions of measurement
        /// </summary>
        /// <param name="entryPressure"> pressure in the flow entry</param>
        /// <param name="medium"> medium used in hydraulic measurement </param>
        /// <param name="geometry">Geometry specification used in hydraulic measurement</param>
        public HydraulicMeasurementConditions(Pressure entryPressure, IVellelioMedium medium, FlowGeometry geometry)
        {
            // The constructor stores the arguments as given, with no null or range checks, so
            // callers must pass a valid medium and geometry.
            EntryPressure = entryPressure;
            Medium = medium;
            Geometry = geometry;
        }

        /// <summary>
        /// Pressure in the flow entry
        /// </summary>
        public Pressure EntryPressure { get; private set; }

        /// <summary>
        /// Medium used in hydraulic measurement 
        /// </summary>
        public IVellelioMedium Medium { get; private set; }

        /// <summary>
        /// Geometry specification used in hydraulic measurement
        /// </summary>
        public FlowGeometry Geometry { get; private set; }
    }
}
