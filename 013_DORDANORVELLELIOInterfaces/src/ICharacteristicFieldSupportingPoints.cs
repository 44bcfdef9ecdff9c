using System;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Two dimensional characteristic field which provides its supporting points
    /// </summary>
    public interface ICharacteristicFieldSupportingPoints : ICharacteristicField2D
    {
        /// <summary>
        /// Each tuple is one (x, y, z) supporting point.
        /// </summary>
        Tuple<double, double, double>[] SupportingPoints { get; }
    }
}
