/*
 * Follows a default observable while a flag observable is false, and accepts values set on it only
 * while the flag is true. It is registered with both, so any change to either re-applies the
 * default whenever the flag is false.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    internal class ObservableWithDefault<T> : WeakObservable<T>, IObservableListener
    {
        private readonly WeakObservable<T> _defaultValue;
        private readonly WeakObservable<bool> _useTargetValue;

        public ObservableWithDefault(WeakObservable<T> defaultValue, WeakObservable<bool> useTargetValue)
        {
            _defaultValue = defaultValue;
            _useTargetValue = useTargetValue;

            defaultValue.Register(this);
            useTargetValue.Register(this);

            UpdateTargetValue();
        }

        private void UpdateTargetValue()
        {

            // When the flag switches to true, the last default stays until a new value is set.
            if (!_useTargetValue.Value)
            {
                base.SetObservableValue(_defaultValue.Value);
            }
        }

        protected override void SetObservableValue(T value)
        {
            if (_useTargetValue.Value)
            {
                base.SetObservableValue(value);
            }
        }

        public void ObservableChangedCallback(object sender)
        {
            UpdateTargetValue();
        }
    }
}
