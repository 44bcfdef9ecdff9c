namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Function of two arguments including its derivatives
    /// </summary>
    public interface IFunction2D
    {
        /// <summary>
        /// The derivatives are taken with respect to the same arguments as GetValue, at the point
        /// (x, y).
        /// </summary>
        double GetValue(double x, double y);
        double GetDvalueDx(double x, double y);
        double GetDvalueDy(double x, double y);
        double GetD2ValueDxDy(double x, double y);
        double GetD2ValueDx2(double x, double y);
        double GetD2ValueDy2(double x, double y);
    }
}
