using Dordanor.Net.Physics.Units;
using DORDANOR.VELLELIO.Interfaces;
using DORDANOR.VELLELIO.Interfaces.DataTypes;

namespace DORDANOR.VELLELIO.DynamicSolver.Interfaces
{
    /// <summary>
    /// Represents a set of hydraulic measurement conditions [entry pressure, medium type, geometry]
    /// </summary>
    public interface IHydraulicMeasurementConditions
    {
        /// <summary>
        /// The presure in the entry of the flow
        /// </summary>
        Pressure EntryPressure { get; }

        /// <summary>
        /// The medium used in hydraulic measurement 
        /// </summary>
        IVellelioMedium Medium { get; }

        /// <summary>
        /// Geometry specification used in hydraulic measurement
        /// </summary>
        FlowGeometry Geometry { get; }
    }
}
