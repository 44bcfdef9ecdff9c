using System;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Characteristic curve which provides its supporting points
    /// </summary>
    public interface ICharacteristicCurveSupportingPoints : ICharacteristicCurve
    {
        /// <summary>
        /// Each tuple is one (x, y) supporting point of the curve.
        /// </summary>
        Tuple<double, double>[] SupportingPoints { get; }
    }
}
