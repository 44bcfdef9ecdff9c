using System;
using System.Linq;
using System.Linq.Expressions;
using DORDANOR.VELLELIO.Lab.DataTypes;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Functionality for DelayedProperty, i.e. notification on Commit and Rollback.
    /// Holds a pending change. Commit applies it and Rollback discards it.
    /// </summary>
    public interface IDelayedProperty
    {
        void Rollback();
        void Commit();

        bool IsValid { get; set; }
    }

    /// <summary>
    /// A generic class providing delayed property behavior.
    /// E.g. settings are edited in a dialog; only when the user commits the changes they
    /// take effect. If he cancels, the original values are restored.
    /// Mind that DelayedProperty acts as the property itself, thus only its Value property
    /// is to be used.
    /// </summary>
    public class DelayedProperty<T> : IDelayedProperty, IObservableListener 
    {
        #region Implementation and variable declaration
        private VizViewModelBase _viewModel;
        private WeakObservable<T> _target;
        private string _propertyName;
        private T _pendingValue;

        public T Value
        {
            get 
            {
                // While an edit is pending, readers see it instead of the target's value.
                if (ChangePending.Value)
                    return _pendingValue;
                else
                    return _target.Value;
            }
            set 
            {
                // A call to this setter always means the DelayedProperty is valid
                IsValid = true;

                // Compares against the pending value if any, so repeated equal sets do not raise
                // notifications.
                T current_value = _target.Value;

                if (ChangePending.Value)
                    current_value = _pendingValue;

                // Null-safe inequality; Equals of T decides for non-null values.
                if( 
                    ( (value != null && current_value == null) ||
                    (value == null && current_value != null) ||
                    (value != null && current_value != null && !value.Equals(current_value))))
                {
                    _pendingValue = value;
                    // Setting back the original value still counts as a pending change once any
                    // edit was made.
                    ChangePending.Value = true;

                    //Notify the viewmodel, that a property has changed
                    _viewModel.OnPropertyChanged(_propertyName);
                }
            }
        }

        public Observable<bool> ChangePending = new Observable<bool> { Value = false };
        #endregion

        #region Construction
        public DelayedProperty(WeakObservable<T> target, VizViewModelBase viewModel, Expression<Func<T>> memberExpression)
        {
            // Only a direct member access is accepted; its name is the property that gets change
            // notifications.
            if (memberExpression == null)
                throw new ArgumentException("memberExpression");
            var body = memberExpression.Body as MemberExpression;
            if (body == null)
                throw new ArgumentException("Lambda must return a property.");

            createObject(target, viewModel, body.Member.Name);
        }
        /// <summary>
        /// Same as the other constructor, but takes the name of the notified property from a string-typed member expression.
        /// </summary>
        public DelayedProperty(WeakObservable<T> target, VizViewModelBase viewModel, Expression<Func<string>> memberExpression)
        {
            if (memberExpression == null)
                throw new ArgumentException("memberExpression");
            var body = memberExpression.Body as MemberExpression;
            if (body == null)
                throw new ArgumentException("Lambda must return a property.");

            createObject(target, viewModel, body.Member.Name);
        }

        private void createObject(WeakObservable<T> target, VizViewModelBase viewModel, string memberName)
        {
            if (target == null)
                throw new ArgumentException("target");
            if (viewModel == null)
                throw new ArgumentException("viewModel");

            _target = target;
            _viewModel = viewModel;
            _propertyName = memberName;
            // Registration lets the view model commit or roll back all its delayed properties
            // together.
            _viewModel.RegisterDelayedProperty(this);

            // Listening to the target lets outside changes refresh the bound property.
            _target.Register(this);

            IsValid = true;

        }

        #endregion

        protected DelayedProperty()
        {}

        #region IDelayedProperty
        public virtual void Rollback()
        {
            // Discarding the pending flag makes Value read the target again; the notification
            // refreshes the view.
            ChangePending.Value = false;
            IsValid = true;

            _viewModel.OnPropertyChanged(_propertyName);
        }

        public virtual void Commit()
        {
            // Commit is refused while invalid, so an invalid edit can only be rolled back or
            // corrected.
            if (!IsValid)
                throw new InvalidOperationException("Commit can not be called when the value is not valid!");

            if (ChangePending.Value)
            {
                // The target is written only when something is pending, so commit without edits
                // sends no change to it.
                _target.Value = _pendingValue;
                ChangePending.Value = false;
            }
            IsValid = true;
        }
        #endregion

        #region IDelayedProperty interface
        public bool IsValid
        {
            get;
            set;
        }
        #endregion

        #region IObservableListener Members

        public void ObservableChangedCallback(object sender)
        {
            // Notifies even while an edit is pending, though Value keeps showing the pending
            // value.
            _viewModel.OnPropertyChanged(_propertyName);
        }

        #endregion
    }
}
