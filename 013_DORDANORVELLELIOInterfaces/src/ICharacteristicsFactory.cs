using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Creates characteristic curves and fields by least squares fitting
    /// </summary>
    public interface ICharacteristicsFactory
    {
        /// <summary>
        /// The x and y lists are paired by index, and order is the polynomial order of the fit; z
        /// is paired the same way for fields.
        /// </summary>
        ICharacteristicCurveSupportingPoints CreateCharacteristicCurveLeastSquares(IReadOnlyList<double> x, IReadOnlyList<double> y, int order);
        ICharacteristicFieldSupportingPoints CreateCharacteristicFieldLeastSquares(IReadOnlyList<double> x, IReadOnlyList<double> y, IReadOnlyList<double> z, int order);
    }
}
