namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Function of one argument
    /// </summary>
    public interface IFunction1D
    {
        /// <summary>
        /// Returns the function value at x.
        /// </summary>
        double GetValue(double x);
    }
}
