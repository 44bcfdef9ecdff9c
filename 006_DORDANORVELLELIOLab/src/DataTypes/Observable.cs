/*
 * Holds one value and notifies on real changes: assigning Value runs SetObservableValue, which
 * skips equal values, raises Changing with the old and new value, stores the value, runs each
 * registered client action, and then raises Changed with the previous value. Client actions are
 * plain EventHandler callbacks kept in their own list, separate from the two events. Equality and
 * the implicit conversion both work on the held value, so two instances holding equal values
 * compare equal.
 */
using System;
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Recommendation: In any business domain where common sense implies immutability,
    /// consider <see cref="WeakObservable{T}"/> instead of <see cref="Observable{T}"/> to reduce memory consumption.
    /// </summary>
    /// <typeparam name="T">Observable type. Must be immutable, e.g. double or string.</typeparam>
    public class Observable<T> : IDisposable
    {
        private readonly IList<EventHandler> _clientActions = new List<EventHandler>();

        /// <summary>
        /// When invokeOnRegister is true the action runs once with the current value before it is
        /// added to the list, so registering does not run it twice.
        /// </summary>
        public void RegisterAndRunClientAction(EventHandler action, bool invokeOnRegister = false)
        {
            if (invokeOnRegister) action(this, new EventArgs());
            _clientActions.Add(action);
        }

        public event ChangedHandler Changing;
        public event ChangedHandler Changed;

        protected T _value;

        public T Value
        {
            get { return _value; }
            set { SetObservableValue(value); }
        }

        protected virtual void SetObservableValue(T value)
        {
            // Both null, or value.Equals(_value), means no change and nothing is raised; e.g.
            // assigning 4 to an Observable<int> holding 4 does nothing, while null replacing "a"
            // is a change.
            if ((value == null && _value != null) || (value != null && !value.Equals(_value)))
            {
                OnChanging(value);

                var oldValue = _value;
                _value = value;
                // Client actions already see the new value but run before Changed handlers.
                ExecuteClientActions();

                OnChanged(oldValue);
            }
        }

        void ExecuteClientActions()
        {
            foreach (var action in _clientActions)
            {
                action(this, new EventArgs());
            }
        }

        /// <summary>
        /// A new observable holding the same value, without client actions or event handlers.
        /// </summary>
        public Observable<T> Copy()
        {
            // Only the value is carried over; the copy starts with an empty client action list and
            // no event subscribers.
            return new Observable<T> { _value = _value };
        }

        public override int GetHashCode()
        {
            return Value != null ? Value.GetHashCode() : base.GetHashCode();
        }

        public class ChangedEventArgs : EventArgs
        {
            public T OldValue { get; set; }
            public T NewValue { get; set; }
        }

        public delegate void ChangedHandler(object sender, ChangedEventArgs e);

        /// <summary>
        /// Clears only the client actions; Changing and Changed subscribers stay attached.
        /// </summary>
        public void Dispose()
        {
            _clientActions.Clear();
        }

        protected void OnChanging(T newValue)
        {
            var changing = Changing;
            if (changing != null)
                changing(this, new ChangedEventArgs { OldValue = _value, NewValue = newValue });
        }

        protected void OnChanged(T oldValue)
        {
            var changed = Changed;
            if (changed != null)
                changed(this, new ChangedEventArgs { OldValue = oldValue, NewValue = _value });
        }

        public static implicit operator T(Observable<T> value)
        {
            // Throws NullReferenceException when the observable itself is null, since Value is
            // read from it.
            return value.Value;
        }

        public override bool Equals(object obj)
        {
            if (obj is Observable<T>)
                return this == (obj as Observable<T>);

            return base.Equals(obj);
        }

        public static bool operator ==(Observable<T> value1, Observable<T> value2)
        {
            // Compares held values, not references: two null references are equal; an observable
            // with a null Value matches only another non-null observable whose Value is null;
            // otherwise Value.Equals decides, so two instances holding "a" are equal.
            if ((object)value1 == null)
                return (object)value2 == null;
            if (value1.Value == null)
                return (object)value2 != null && (value2.Value == null || value2.Value.Equals(value1.Value));
            return (object)value2 != null && value1.Value.Equals(value2.Value);
        }

        public static bool operator !=(Observable<T> value1, Observable<T> value2)
        {
            return !(value1 == value2);
        }

        public bool IsChangingHandlerRegistered(Delegate prospectiveHandler)
        {
            // Each entry of the invocation list is compared with Delegate equality, which matches
            // the same target and method; false when nothing is subscribed.
            if (Changing == null) return false;

            foreach (var existingHandler in Changing.GetInvocationList())
                if (existingHandler == prospectiveHandler)
                    return true;

            return false;
        }

        public bool IsChangedHandlerRegistered(Delegate prospectiveHandler)
        {
            if (Changed == null) return false;

            foreach (var existingHandler in Changed.GetInvocationList())
                if (existingHandler == prospectiveHandler)
                    return true;

            return false;
        }
    }
}
