/*
 * Contract for a scalar function of x, y and z giving its value plus three first and six second
 * partial derivatives.
 */
namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Function of three arguments including its derivatives
    /// </summary>
    public interface IFunction3D
    {
        double GetValue(double x, double y, double z);
        double GetDvalueDx(double x, double y, double z);
        double GetDvalueDy(double x, double y, double z);
        double GetDvalueDz(double x, double y, double z);
        /// <summary>
        /// Pure and mixed second derivatives are interleaved here, so match members by name when
        /// implementing.
        /// </summary>
        double GetD2ValueDxDy(double x, double y, double z);
        double GetD2ValueDx2(double x, double y, double z);
        double GetD2ValueDy2(double x, double y, double z);
        double GetD2ValueDxDz(double x, double y, double z);
        double GetD2ValueDyDz(double x, double y, double z);
        double GetD2ValueDz2(double x, double y, double z);
    }
}
