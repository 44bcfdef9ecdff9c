/*
 * Exposes a subset of a source binding list as its own IBindingList: SelectionMask holds source
 * indices, and view position i shows the source item at SelectionMask[i]. Edits made through the
 * view are applied to the source, and the mask is renumbered to match. Source notifications are
 * handled in SourceEventHandlerCallback, with this object registered as a subscriber on the
 * source's Courier, and are translated to view positions or turned into a full Reset.
 * EnableListChangeEvent and the mask's RaiseListChangedEvents are switched off around internal
 * steps so that intermediate changes raise no events. TrimSelectionMask keeps the mask inside the
 * source range and sorted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DORDANOR.VELLELIO.Lab.DataTypes;


namespace Visualizer.Tools
{
    /// <summary>
    /// Since .net 2.0, ilist is hardly supported by databinding.
    /// Instead one must implement ibindinglist.
    /// </summary>
    public class SubList : IBindingList, IWeakSubscriber<ListChangedEventHandler, ListChangedEventArgs>, IDisposable
    {
        #region Private fields

        /// <summary>
        /// Set when the mask is rebuilt to cover every source index and cleared when an explicit
        /// mask is applied.
        /// </summary>
        private readonly Observable<bool> _selectAll = new Observable<bool>();

        private IBindingListWithCourier _source;

        /// <summary>
        /// The position of an entry in this list is its row index in the view; TrimSelectionMask
        /// keeps it sorted and within 0..source.Count-1, but duplicates are not removed.
        /// </summary>
        private BindingList<int> _selectionMask = new BindingList<int>();

        /// <summary>
        /// Created on first use by GetEnumerator, then reset and reused.
        /// </summary>
        private IEnumerator _enumerator;

        #endregion

        #region Properties

        public Observable<bool> SelectAll {
            get { return _selectAll; }
        }

        /// <summary>
        /// Moves the Courier subscription from the old source to the new one, then clips the
        /// existing mask to the new count and raises Reset; the mask is not refilled, so indices
        /// valid in both sources stay selected.
        /// </summary>
        public IBindingListWithCourier Source {
            set {
                if(_source != null) _source.Courier.UnregisterSubscriber(this);
                _source = value;
                if(_source != null) _source.Courier.RegisterSubscriber(this);
                TrimSelectionMask(); 
                ResetBindings();
            }
            get { return _source; }
        }

        public BindingList<int> SelectionMask {
            // Copies the values into the existing mask through UpdateSelectionMask instead of
            // replacing the instance, so handlers attached to SelectionMask stay attached; null
            // selects every source index.
            set { UpdateSelectionMask(value); }
            get { return _selectionMask; }
        }

        /// <summary>
        /// When false, OnListChanged drops events, so Reset events raised from the source callback
        /// while this view changes the source do not reach listeners.
        /// </summary>
        public bool EnableListChangeEvent { get; set; }

        #endregion


        #region Constructors

        /// <summary>
        /// Starts with every source index selected and SelectAll true; a null source leaves the
        /// mask empty and unsubscribed.
        /// </summary>
        public SubList(IBindingListWithCourier source) {

            _source = source;
            // The field already holds an empty list, so this assignment compares equal and changes
            // nothing.
            SelectionMask = new BindingList<int>();

            SelectAll.Value = true;
            if(_source != null) {
                for(int i = 0; i < _source.Count; i++) {
                    SelectionMask.Add(i);
                }
                _source.Courier.RegisterSubscriber(this);
            }
            EnableListChangeEvent = true;
        }

        /// <summary>
        /// A given mask that differs from the empty one is copied in by
        /// UpdateSelectionMaskUnconditional, which also clears SelectAll and clips and sorts the
        /// entries.
        /// </summary>
        public SubList(IBindingListWithCourier source, IList<int> selectionMask) {
            _source = source;
            SelectionMask = new BindingList<int>(selectionMask);
            TrimSelectionMask();
            EnableListChangeEvent = true;
            _source.Courier.RegisterSubscriber(this);
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Nothing happens when the incoming values plus shift already equal the mask entry for
        /// entry. For example, shift 2 with {0,3} against mask {2,5} is skipped, while against
        /// {2,6} the mask becomes {2,5}. Null restores the full selection.
        /// </summary>
        public void UpdateSelectionMask(IEnumerable<int> selectionMask, int shift) {
            if(selectionMask != null) {
                if(!selectionMask.SequenceEqual(SelectionMask, new MaskEqualityComparer(shift))) {
                    UpdateSelectionMaskUnconditional(selectionMask, shift);
                }
            }
            else {
                ResetMask();
            }
        }


        #endregion


        #region Helpers

        /// <summary>
        /// An incoming value x matches a mask value y when x + shift == y; SequenceEqual uses only
        /// Equals.
        /// </summary>
        private class MaskEqualityComparer : IEqualityComparer<int>
        {
            private int _shift;
            internal MaskEqualityComparer(int shift)
            {
                _shift = shift;
            }

            public bool Equals(int x, int y) {
                return x + _shift == y;
            }

            public int GetHashCode(int obj) {
                return obj + _shift;
            }
        }

        #endregion


        #region Helper functions

        /// <summary>
        /// Clips the mask to valid source indices and sorts it ascending without raising mask
        /// events. For example, a source count of 3 turns mask {4,0,-1,2} into {0,2}. An empty
        /// source empties the mask, and a null source leaves it untouched.
        /// </summary>
        private void TrimSelectionMask() {

            // The earlier flag is restored at the end, so a caller that already turned mask events
            // off, such as UpdateSelectionMaskUnconditional, keeps them off.
            bool notify = SelectionMask.RaiseListChangedEvents;
            SelectionMask.RaiseListChangedEvents = false;

            if(_source != null) {
                if(_source.Count == 0) {
                    SelectionMask.Clear();
                }
                else {
                    // Each pass removes the first out-of-range value by value, which takes out its
                    // first occurrence; the loop ends when none remain.
                    while(SelectionMask.Any(item => item < 0 || item >= _source.Count)) {
                        int badItem = SelectionMask.First(item => item < 0 || item >= _source.Count);
                        SelectionMask.Remove(badItem);
                    }

                    var sorted = SelectionMask.ToList();

                    sorted.Sort();

                    // Writing back element by element keeps the same list instance.
                    for(int i = 0; i < sorted.Count; i++) {
                        SelectionMask[i] = sorted[i];
                    }
                }
            }

            SelectionMask.RaiseListChangedEvents = notify;
        }

        /// <summary>
        /// Same as the public overload with shift 0; reached through the SelectionMask setter.
        /// </summary>
        private void UpdateSelectionMask(IEnumerable<int> selectionMask) {
            if(selectionMask != null) {
                if(!selectionMask.SequenceEqual(SelectionMask)) {
                    UpdateSelectionMaskUnconditional(selectionMask, 0);
                }
            }
            else {
                ResetMask();
            }
        }


        /// <summary>
        /// Not checks edits to the given mask.
        /// </summary>
        /// <param name="selectionMask"></param>
        private void UpdateSelectionMaskUnconditional(IEnumerable<int> selectionMask, int shift) {
            // Rebuilds the mask from the values plus shift, clears SelectAll, clips and sorts, and
            // raises Reset on this view. Afterwards mask events are switched on, whatever they
            // were before, and announced with one Reset on SelectionMask.
            SelectionMask.RaiseListChangedEvents = false;

            SelectAll.Value = false;

            SelectionMask.Clear();
            if(shift != 0) {
                // Count and ElementAt are evaluated per index, so the input is enumerated again on
                // each step.
                for(int i = 0; i < selectionMask.Count(); i++) {
                    SelectionMask.Add(selectionMask.ElementAt(i) + shift);
                }
            }
            else {
                for(int i = 0; i < selectionMask.Count(); i++) {
                    SelectionMask.Add(selectionMask.ElementAt(i));
                }
            }
            TrimSelectionMask();
            ResetBindings();

            SelectionMask.RaiseListChangedEvents = true;
            SelectionMask.ResetBindings();
        }

        /// <summary>
        /// Goes through OnListChanged, so it is silent while EnableListChangeEvent is false.
        /// </summary>
        public void ResetBindings() {

            var eNew = new ListChangedEventArgs(ListChangedType.Reset, 0);
            OnListChanged(this, eNew);
        }


        /// <summary>
        /// Handles a source Reset, and both branches refill the mask with every source index. The
        /// first branch, taken when SelectAll holds and IsReset is false, also raises Reset on
        /// SelectionMask; the second runs even when the counts already match and raises Reset on
        /// this view.
        /// </summary>
        private void OnReset() {

            if(SelectAll && !IsReset) {
                ResetMask();
            }
            else {
                SelectionMask.RaiseListChangedEvents = false;
                SelectionMask.Clear();
                if(_source != null) {
                    for(int i = 0; i < _source.Count; i++) {
                        SelectionMask.Add(i);
                    }
                }
                SelectionMask.RaiseListChangedEvents = true;
                ResetBindings();
            }
        }


        /// <summary>
        /// Listeners get this view as sender, and only while EnableListChangeEvent is true.
        /// </summary>
        private void OnListChanged(SubList rangeList, ListChangedEventArgs eNew) {
            if(ListChanged != null && EnableListChangeEvent)
                ListChanged(this, eNew);
        }

        /// <summary>
        /// Forwards a source move or change when the new or old source index is selected, with both
        /// mapped to view positions. For example, with mask {1,4}, a change at source index 4 is
        /// raised at view index 1; an index that is not selected maps to -1.
        /// </summary>
        private void OnMovedChanged(ListChangedEventArgs e) {
            if(SelectionMask != null) {
                if(SelectionMask.Contains(e.NewIndex) || SelectionMask.Contains(e.OldIndex)) {
                    var eNew = new ListChangedEventArgs(e.ListChangedType, SelectionMask.IndexOf(e.NewIndex), SelectionMask.IndexOf(e.OldIndex));
                    OnListChanged(this, eNew);
                }
            }
        }


        /// <summary>
        /// A source add or delete at or before the largest selected index clips the mask and raises
        /// Reset, without renumbering entries. Changes past the last selected index, or with an
        /// empty mask, are ignored.
        /// </summary>
        private void OnAddedDeleted(int index) {
            if(SelectionMask != null && SelectionMask.Count > 0 && index <= SelectionMask.Max()) {
                TrimSelectionMask();
                ResetBindings();

            }
        }

        #endregion


        #region Implement interface IBindingList

        /// <summary>
        /// Index, sort and find calls pass straight to the source and leave the mask as it is.
        /// </summary>
        public void AddIndex(PropertyDescriptor property) {
            _source.AddIndex(property);
        }

        /// <summary>
        /// The source appends the item. It is then taken out by its index, not by value, and
        /// re-added through Add, so it lands right after the last selected source index and enters
        /// the mask. Add re-enables events before raising its own ItemAdded, so that event still
        /// reaches listeners.
        /// </summary>
        public object AddNew() {

            EnableListChangeEvent = false;

            // Add new in Source, then remove, then add here.
            var item = _source.AddNew();
            _source.RemoveAt(_source.Count - 1);
            Add(item);

            EnableListChangeEvent = true;

            return item;
        }

        /// <summary>
        /// The capability flags mirror the source and read false when there is no source.
        /// </summary>
        public bool AllowEdit {
            get { return _source != null && _source.AllowEdit; }
        }

        public bool AllowNew {
            get { return _source != null && _source.AllowNew; }
        }

        public bool AllowRemove {
            get { return _source != null && _source.AllowRemove; }
        }


        public void ApplySort(PropertyDescriptor property, ListSortDirection direction) {
            _source.ApplySort(property, direction);
        }

        /// <summary>
        /// The result is the source's index, not a position in this view.
        /// </summary>
        public int Find(PropertyDescriptor property, object key) {
            return _source.Find(property, key);
        }

        public bool IsSorted {
            get { return _source != null && _source.IsSorted; }
        }

        public event ListChangedEventHandler ListChanged;

        public void RemoveIndex(PropertyDescriptor property) {
            _source.RemoveIndex(property);
        }

        public void RemoveSort() {
            if(_source != null)
                _source.RemoveSort();
        }

        /// <summary>
        /// Without a source this is the enum default, Ascending.
        /// </summary>
        public ListSortDirection SortDirection {
            get {
                return _source != null ? _source.SortDirection : default;
            }
        }

        public PropertyDescriptor SortProperty {
            get {
                return _source != null ? _source.SortProperty : default;
            }
        }

        public bool SupportsChangeNotification {
            get { return _source != null && _source.SupportsChangeNotification; }
        }

        public bool SupportsSearching {
            get { return _source != null && _source.SupportsSearching; }
        }

        public bool SupportsSorting {
            get { return _source != null && _source.SupportsSorting; }
        }



        #endregion


        #region Implement interface IList


        public int Add(object value) {

            // During the insert the source sees index max+1, which is beyond the mask, so the
            // callback leaves the mask alone; events stay off until this method raises its own
            // ItemAdded.
            EnableListChangeEvent = false;

            // For example, mask {1,4} inserts at source index 5 and becomes {1,4,5}; an empty mask
            // inserts at source index 0.
            int maskSourceIndex = SelectionMask.DefaultIfEmpty(-1).Last() + 1;

            // Add in source
            _source.Insert(maskSourceIndex, value);

            // Add to mask
            SelectionMask.Add(maskSourceIndex);

            EnableListChangeEvent = true;

            // The new mask entry was appended, so the item sits at the last view position.
            ListChangedEventArgs eNew = new ListChangedEventArgs(ListChangedType.ItemAdded, SelectionMask.Count - 1);

            OnListChanged(this, eNew);

            return Count - 1;
        }

        /// <summary>
        /// Empties the whole source, not just the selected items.
        /// </summary>
        public void Clear() {
            SelectionMask.Clear();
            _source.Clear();
        }

        /// <summary>
        /// Looks up the first source position of value and reports whether that source index is
        /// selected.
        /// </summary>
        public bool Contains(object value) {

            bool result = false;

            if(_source.Contains(value)) {
                int maskSourceIndex = _source.IndexOf(value);
                result = SelectionMask.Contains(maskSourceIndex);
            }

            return result;
        }

        /// <summary>
        /// Maps value to its first source index, then to its mask position; the result is -1 when
        /// that index is not selected.
        /// </summary>
        public int IndexOf(object value) {
            int maskSourceIndex = _source.IndexOf(value);

            return SelectionMask.IndexOf(maskSourceIndex);
        }

        /// <summary>
        /// Maps a view position to a source index: the item goes in at the source index shown at
        /// that position, or after the last selected index when index equals Count. For example,
        /// mask {1,4,6} with Insert(1, x) inserts at source index 4, places the new entry 4 at
        /// position 1, and moves later entries up to give {1,4,5,7}.
        /// </summary>
        public void Insert(int index, object value) {

            if(index >= 0 && index <= Count) {

            EnableListChangeEvent = false;

            // Insert in source
            int maskSourceIndex = index < Count ? SelectionMask[index] : SelectionMask.DefaultIfEmpty(-1).Last() + 1;
            _source.Insert(maskSourceIndex, value);

            // Insert to mask
            SelectionMask.Insert(index, maskSourceIndex);

            // Check other mask ahead.
            for(int i = index + 1; i < SelectionMask.Count; i++) {
                // The source items behind the insertion point moved up by one, so the selected
                // indices after the new entry follow them.
                SelectionMask[i]++;
            }

            EnableListChangeEvent = true;

            var eNew = new ListChangedEventArgs(ListChangedType.ItemAdded, index);

            OnListChanged(this, eNew);

            } else {
                // Positions below 0 or above Count throw.
                throw new IndexOutOfRangeException();
            }

        }

        public bool IsFixedSize {
            get { return _source != null && _source.IsFixedSize; }
        }

        public bool IsReadOnly {
            get { return _source != null && _source.IsReadOnly; }
        }

        /// <summary>
        /// The value is removed only when its first source match is selected; otherwise neither
        /// list changes.
        /// </summary>
        public void Remove(object value) {
            int maskSourceIndex = _source.IndexOf(value);

            if(SelectionMask.Contains(maskSourceIndex)) {
                RemoveAt(SelectionMask.IndexOf(maskSourceIndex));
            }
        }

        /// <summary>
        /// Later entries are decremented because their source items move down by one; the mask is
        /// shifted before the source item is removed, so the source's delete event finds it valid.
        /// For example, mask {1,4,6} with RemoveAt(1) removes source index 4 and becomes {1,5}.
        /// </summary>
        public void RemoveAt(int maskIndex) {
            if(maskIndex >= 0 && maskIndex < Count) {

            EnableListChangeEvent = false;

            int maskSourceIndex = SelectionMask[maskIndex];

            SelectionMask.RemoveAt(maskIndex);

            for(int i = maskIndex; i < SelectionMask.Count; i++) {
                SelectionMask[i]--;
            }

            _source.RemoveAt(maskSourceIndex);

            EnableListChangeEvent = true;

            // The event carries the view position, not the source index.
            var eNew = new ListChangedEventArgs(ListChangedType.ItemDeleted, maskIndex);

            OnListChanged(this, eNew);
            } else {
                throw new IndexOutOfRangeException();
            }

        }

        /// <summary>
        /// Reads the source item at the mask entry for index and returns DBNull.Value for values
        /// equal to int.MinValue or NaN. The setter writes straight into the source.
        /// </summary>
        public object this[int index] {
            get {
                object result = _source[SelectionMask[index]];
                if(result.Equals(int.MinValue) || result.Equals(float.NaN) || result.Equals(double.NaN)) {
                    return DBNull.Value;
                }
                return result;
            }
            set {
                ((IList)_source)[SelectionMask[index]] = value;
            }
        }

        /// <summary>
        /// Because it goes through the indexer, the copied values get the same DBNull mapping.
        /// </summary>
        public void CopyTo(Array array, int index) {
            for(int i = 0; i < Count; i++) {
                array.SetValue(this[i], index + i);
            }
        }


        /// <summary>
        /// Zero when there is no source or the source is empty, otherwise the mask length; the
        /// source count is used only if the mask is null.
        /// </summary>
        public int Count { get { return _source == null || _source.Count == 0 ? 0 : SelectionMask?.Count ?? _source.Count; } }


        public bool IsSynchronized {
            get { return _source != null && _source.IsSynchronized; }
        }

        public object SyncRoot {
            get { return _source != null ? _source.SyncRoot : null; }
        }

        /// <summary>
        /// Every caller gets the same enumerator instance, reset first.
        /// </summary>
        public IEnumerator GetEnumerator() {
            if(_enumerator == null) {
                _enumerator = new RangeListEnumerator(this);
            }
            else {
                _enumerator.Reset();
            }

            return _enumerator;
        }

        /// <summary>
        /// Unless IsReset already holds, refills the mask with every source index and sets
        /// SelectAll. Reset is raised on this view while mask events are off, then again on
        /// SelectionMask once they are back on.
        /// </summary>
        public void ResetMask() {

            if(!IsReset) {
                SelectAll.Value = true;

                // Disable event
                SelectionMask.RaiseListChangedEvents = false;
                SelectionMask.Clear();
                if(_source != null) {
                    for(int i = 0; i < _source.Count; i++) {
                        SelectionMask.Add(i);
                    }
                }
                ResetBindings();

                SelectionMask.RaiseListChangedEvents = true;
                SelectionMask.ResetBindings();
            }

        }

        /// <summary>
        /// Compares counts only: it is true when the mask has as many entries as the source has
        /// items, or when there is no source and the mask is empty.
        /// </summary>
        public bool IsReset {
            get => !(_source != null && _source.Count != SelectionMask.Count) && (_source != null || SelectionMask.Count == 0);
        }



        #endregion

        #region implement interface ISubscriber<BaseListChangedEventArgs>
        /// <summary>
        /// Additions and deletions clip the mask, moves and item changes are translated to view
        /// positions, and a source Reset refills the mask. Other change types are ignored.
        /// </summary>
        public void SourceEventHandlerCallback(object sender, ListChangedEventArgs e) {
            switch(e.ListChangedType) {
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                    OnAddedDeleted(e.NewIndex);
                    break;

                case ListChangedType.ItemMoved:
                case ListChangedType.ItemChanged:
                    OnMovedChanged(e);
                    break;

                case ListChangedType.Reset:
                    OnReset();
                    break;
            }
        }
        #endregion


        #region IDisposable Members
        /// <summary>
        /// Only the Courier subscription is dropped; the source and the mask are left as they are.
        /// </summary>
        public void Dispose() {
            if(_source != null) _source.Courier.UnregisterSubscriber(this);
        }
        #endregion
    }
}
