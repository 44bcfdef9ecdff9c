using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Visualizer.Tools;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Base class for single visualized data that exhibits per "iteration" value changes (run over run, run over various animation iterations, FEM steps etc.).
    /// </summary>
    /// <typeparam name="T">The data type of the individual value</typeparam>
	public abstract class VizTypeSingle<T> : VizTypeSingle
	{
	    #region Fields

		/// <summary>
		/// Tracks whether the list and unit handlers are attached, so that PropagateChanges
		/// attaches or detaches them only once.
		/// </summary>
		private bool _activated;

		#endregion

		#region Construction
		/// <summary>
		/// Both lists start empty. Value is filled only when the original values are mapped.
		/// </summary>
		public VizTypeSingle()
		{
			base.OrigValue = new BindingListWithCourier<T>();
			base.Value = new BindingListWithCourier<T>();
		}

		/// <summary>
		/// The initial values go into OrigValue only. Value stays empty until MapOriginalValues
		/// copies them over.
		/// </summary>
		public VizTypeSingle(T[] initialValues)
		{
			base.OrigValue = new BindingListWithCourier<T>(initialValues);
			base.Value = new BindingListWithCourier<T>();
		}

		/// <summary>
		/// Replaces the OrigValue list with a new one. Handlers attached to the old list through
		/// PropagateChanges are moved to the new list, and Value is remapped.
		/// </summary>
		public void AddValues(ReadOnlyCollection<T> initialValues)
		{
			if (_activated) OrigValue.ListChanged -= OrigValue_ListChanged;
			base.OrigValue = new BindingListWithCourier<T>(initialValues.ToArray());
			if (_activated)
			{
				OrigValue.ListChanged += OrigValue_ListChanged;
				OrigValue.ResetBindings();
			}
		}

		/// <summary>
		/// Ctor for use by the plugin
		/// </summary>
		/// <param name="id"></param>
		/// <param name="parent"></param>
		/// <param name="iterations"></param>
		internal VizTypeSingle(string id, VizTypeArray parent, T[] iterations) : base(parent)
		{
			// Both lists must exist before SetSeries, because SetSeries resizes OrigValue in
			// place.
			base.Value = new BindingListWithCourier<T>();
			base.OrigValue = new BindingListWithCourier<T>();
			SetSeries(iterations);
			ID = id;
			// The display name is looked up from the ID, so ID must be set first.
			Name = Dordanor.Multilingual.PublicResources.ResolveID(id);
		}
		/// <summary>
		/// Ctor for use by the plugin
		/// </summary>
		/// <param name="id"></param>
		/// <param name="parent"></param>
		/// <param name="value"></param>
		internal VizTypeSingle(string id, VizTypeArray parent, T value) : base(parent)
		{
			base.Value = new BindingListWithCourier<T>();
			base.OrigValue = new BindingListWithCourier<T>();
			// A single value is stored as a series of one iteration.
			OrigValue.Add(value);
			ID = id;
			Name = Dordanor.Multilingual.PublicResources.ResolveID(id);
		}

		public override void Dispose()
		{
			// Handlers are detached before the lists are cleared, so clearing does not trigger
			// another mapping pass.
			base.Dispose();
			OrigValue.ListChanged -= OrigValue_ListChanged;
			Unit.Changed -= Unit_Changed;
			Value.ResetBindings();
			Value.Dispose();
			Value.Clear();
			OrigValue.ResetBindings();
			OrigValue.Clear();
		}
		#endregion

		#region Public


		/// <summary>
		/// Attaches or detaches the handlers that keep Value in sync with OrigValue and Unit.
		/// Calling it again with the same flag does nothing.
		/// </summary>
		public override void PropagateChanges(bool pc)
		{
			if (pc && !_activated)
			{
				OrigValue.ListChanged += OrigValue_ListChanged;
				Unit.Changed += Unit_Changed;
				// A count mismatch means Value is stale. Resetting OrigValue raises ListChanged,
				// and the handler attached just above remaps the values.
				if (OrigValue.Count != Value.Count) OrigValue.ResetBindings();
			}
			else if (!pc && _activated)
			{
				OrigValue.ListChanged -= OrigValue_ListChanged;
				Unit.Changed -= Unit_Changed;
			}
			_activated = pc;
		}

		/// <summary>
		/// Rebuilds Value from OrigValue with list events muted, then raises a single reset, and
		/// only if something actually changed.
		/// </summary>
		protected override void MapOriginalValues(bool create)
		{
			if (IsValueNull) { base.Value = new BindingListWithCourier<T>(); }
			bool oldValue = Value.RaiseListChangedEvents;
			Value.RaiseListChangedEvents = false;
			var changed = ConvertValues();
			Value.RaiseListChangedEvents = oldValue;
			if (changed) Value.ResetBindings();
		}

		/// <summary>
		/// Returns the data type whether it contains or is a specific data type.
		/// </summary>
		/// <typeparam name="ContainedType">The type to find.</typeparam>
		/// <returns>true or false</returns>
		public override bool HasElementsOfType<ContainedType>()
		{
			return GetType() == typeof(ContainedType) || GetType().IsSubclassOf(typeof(ContainedType));
		}
		#endregion

		#region Events

		private void Unit_Changed(object sender, Observable<string>.ChangedEventArgs e)
		{
			MapOriginalValues(false);
		}

		private void OrigValue_ListChanged(object sender, ListChangedEventArgs e)
		{
			MapOriginalValues(false);
		}
		#endregion

		#region Properties

		/// <summary>
		/// The base type always reports no valid content. Subclasses may override this.
		/// </summary>
		public override bool HasValidContent => false;

        public VizBindingList<T> OrigValue => (VizBindingList<T>)base.OrigValue;

        public virtual BindingListWithCourier<T> Value => (BindingListWithCourier<T>)base.Value;
		#endregion

		#region Methods

		/// <summary>
		/// Conversion method.
		/// </summary>
		/// <returns>Whether values have changed, resulting in a ResetBindings event.</returns>
		protected virtual bool ConvertValues()
		{
			// Takes a snapshot before Value is cleared, so the new values can be compared against
			// the old ones.
			var valuesBefore = new T[Value.Count];
			Value.CopyTo(valuesBefore, 0);
			// A change in count alone is enough to report a change. In that case the element
			// checks below are skipped, which also keeps valuesBefore[i] from going out of range.
			var changed = !(OrigValue.Count == valuesBefore.Length);
			Value.Clear();
			for (var i = 0; i < OrigValue.Count; i++)
			{
				var origVal = OrigValue[i];
				// Uses object.Equals, so two nulls count as equal.
				if (!changed) changed = !Equals(origVal, valuesBefore[i]);
				Value.Add(origVal);
			}
			return changed;
		}

		/// <summary>
		/// Resizes OrigValue to the length of series and overwrites only the differing entries.
		/// Events are muted, and at most one reset is raised at the end. Growing the list pads it
		/// with DefaultValue before the values are copied in.
		/// </summary>
		public void SetSeries(T[] series)
		{
			OrigValue.RaiseListChangedEvents = false;
			bool flag = false;

			if (OrigValue.Count < series.Length)
			{
				while (OrigValue.Count < series.Length)
				{
					OrigValue.Add(DefaultValue);
				}
				flag = true;
			}
			else if (OrigValue.Count > series.Length)
			{
				while (OrigValue.Count > series.Length)
				{
					OrigValue.RemoveAt(OrigValue.Count - 1);
				}
				flag = true;
			}

			for (int i = 0; i < series.Length; i++)
			{
				// The null checks keep Equals from being called on a null element.
				if (OrigValue[i] == null && series[i] == null)
					continue;

				if (OrigValue[i] != null && OrigValue[i].Equals(series[i])) continue;
				
				flag = true;
				OrigValue[i] = series[i];
			}

			OrigValue.RaiseListChangedEvents = true;
			if (flag) OrigValue.ResetBindings();
		}

		/// <summary>
		/// OrigValue.ResetBindings triggers a remap through ListChanged only while handlers are
		/// attached. If Value came out unchanged, no reset was raised for it, so one is forced here
		/// to refresh bindings anyway.
		/// </summary>
		public override void ResetBindings()
		{
			var valuesBefore = new T[Value.Count];
			Value.CopyTo(valuesBefore, 0);
			OrigValue.ResetBindings();
			if (Value.SequenceEqual(valuesBefore)) Value.ResetBindings();
		}

		/// <summary>
		/// Appends the VizType content as CSV String to passed array.
		/// </summary>
		/// <param name="sb"></param>
		public override void AppendAsCSVString(StringBuilder sb)
		{
			// Writes one tab-separated column per iteration, after whatever the base type writes.
			base.AppendAsCSVString(sb);
			foreach (var d in OrigValue)
			{
				sb.Append("\t");
				sb.Append(d);
			}
		}

		/// <summary>
		/// For restoring original state of item(s)
		/// </summary>
		/// <param name="source"></param>
		public override void Refresh(VizTypeBase source)
		{
			// Restores from source, which must be a VizTypeSingle of the same T, or the cast
			// throws.
			SetSeries(((VizTypeSingle<T>)source).OrigValue.ToArray());
			OrigUnit = ((VizTypeSingle<T>)source).OrigUnit;
			if (UnitCategory == null) return;

			AssignUnitCategory();
			// Falls back to the original unit only when the category has no current unit selected.
			if (UnitCategory.CurrentUnit.Value == null)
				Unit.Value = OrigUnit;
		}

		public override VizTypeBase GetVizTypeByPathname(string name)
		{
			// A single value has no children, so only an empty path resolves, and to this item
			// itself.
			if(string.IsNullOrEmpty(name)) return this;
			throw new ArgumentException();
		}


		#endregion


        /// <summary>
        /// Define the default value for Value when instantiating BindingListWithCourier.
        /// </summary>
	    protected virtual T DefaultValue => default(T);

        /// <summary>
        /// Pads OrigValue up to maxNumberOfIterations by repeating the last value. For example, [3,
        /// 5] padded to 4 becomes [3, 5, 5, 5]. An empty list is seeded with default(T) first. A
        /// list longer than the maximum throws.
        /// </summary>
        public override void CompleteIterations(int maxNumberOfIterations)
        {
            if (OrigValue.Count < maxNumberOfIterations)
            {
                OrigValue.RaiseListChangedEvents = false;
                if (OrigValue.Count == 0)
                    AddValue(default(T));
                while (OrigValue.Count < maxNumberOfIterations)
                    AddValue(OrigValue.Last());
                OrigValue.RaiseListChangedEvents = true;
                OrigValue.ResetBindings();
            } else if (OrigValue.Count > maxNumberOfIterations)
            {
                throw new ArgumentException();
            }
        }
    }
}
