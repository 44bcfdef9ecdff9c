/*
 * Wraps a value and notifies listeners that are held only through weak references, so subscribing
 * does not keep a listener alive. Setting a value that differs from the current one stores it and
 * calls ObservableChangedCallback on each listener that is still alive. Equality and hashing are
 * based on the wrapped value rather than on the wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
	/// <summary>Represents a value which may be accessed from and subscribed by WeakReferences / 
	///			 classes which implement IObservableListener Interface.</summary>
	/// <remarks>No serialization.</remarks>
	public class WeakObservable<T>
	{
		/// <summary>Weakly referenced listeners which are notified on changes.</summary>
		private readonly IList<WeakReference<IObservableListener>> _observers = new List<WeakReference<IObservableListener>>();
		/// <summary>Value.</summary>
		protected T _value;

		public T Value
		{
			get => _value;
			set => SetObservableValue(value);
		}

		protected virtual void SetObservableValue(T value)
		{
			// Only a real change notifies: null to null does nothing, and a non-null value is
			// compared with Equals against the current one.
			if (null == value && null != _value || null != value && !(value.Equals(_value)))
			{
				_value = value;
				OnChanged();
			}
		}

		public override int GetHashCode()
		{
			if (null != Value)
				return Value.GetHashCode();
			else
				return base.GetHashCode();
		}

		protected void OnChanged()
		{
			if (null != _observers)
				foreach (var wo in _observers.ToArray())
				{
					IObservableListener to;
					wo.TryGetTarget(out to);
					if (null != to)
						to.ObservableChangedCallback(this);
				}
		}

		public override bool Equals(object obj)
		{
			var valueOther = obj as WeakObservable<T>;
			if (null != (object)valueOther)
				return this == valueOther;
			else
				return base.Equals(obj);
		}

		/// <summary>
		/// Compares wrapped values: two null wrappers are equal, and a null wrapper never equals a
		/// non-null one. Two non-null wrappers that both hold null are equal.
		/// </summary>
		public static bool operator ==(WeakObservable<T> value1, WeakObservable<T> value2)
		{
			if (null != (object)value1)
				if (null != value1.Value)
					if (null != (object)value2)
						return value1.Value.Equals(value2.Value);
					else
						return false;
				else if (null != (object)value2)
					if (null != value2.Value)
						return value2.Value.Equals(value1.Value);
					else
						return true;
				else
					return false;
			else
				return null == (object)value2;
		}

		public static bool operator !=(WeakObservable<T> value1, WeakObservable<T> value2)
		{
			return !(value1 == value2);
		}

		public void Register(IObservableListener listener)
		{
			if (null != listener) _observers.Add(new WeakReference<IObservableListener>(listener));
		}

		public void Unregister(IObservableListener listener)
		{
			// Removes every entry whose target is the listener; since collected entries have a
			// null target, Unregister(null) removes all dead entries.
			foreach (var obs in _observers.Where(wo =>
			{
				IObservableListener target; wo.TryGetTarget(out target); return target == listener;
			}).ToArray())
				_observers.Remove(obs);
		}

		/// <summary>
		/// The count includes entries whose listener has already been collected.
		/// </summary>
		public int Subscribers { get { return _observers.Count(); } }

		internal void ClearSubscribers()
		{
			_observers.Clear();
		}
	}
}
