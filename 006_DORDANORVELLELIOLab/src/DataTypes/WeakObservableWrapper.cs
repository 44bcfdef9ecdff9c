/*
 * Adapts an Observable<T>: Value reads and writes the wrapped Observable, and every Changed event
 * from it notifies the weak listeners.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
	public class WeakObservableWrapper<T> : WeakObservable<T>
	{
		Observable<T> _observable;

		public WeakObservableWrapper(Observable<T> observable)
		{
			_observable = observable;
			_observable.Changed += (s, e) => OnChanged();
		}

		public new T Value
		{
			get => _observable.Value;
			set => _observable.Value = value;
		}
	}
}
