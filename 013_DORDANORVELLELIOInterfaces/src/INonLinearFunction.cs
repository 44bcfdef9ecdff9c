/*
 * A function of x that exposes both its value and its derivative.
 */
namespace DORDANOR.VELLELIO.Interfaces
{
    public interface INonLinearFunction<in TParam, out TResult, out TDerivative>
    {
        TResult Value(TParam x);
        TDerivative Derivative(TParam x);
    }
}
