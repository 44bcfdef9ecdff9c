namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Equation of the form Function(x) = RightPart.
    /// </summary>
    public interface INonLinearEquation<in TParam, out TResult,out TDerivative>
    {
        INonLinearFunction<TParam, TResult, TDerivative> Function { get; }
        /// <summary>
        /// mit c=Move (Value) nach links ergibt sich die aktuelle Gleichung der Funktion.
        /// a * Math.Exp(x - b) + c = 0
        /// </summary>
        TResult RightPart { get; }
    }
}
