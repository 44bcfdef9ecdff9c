/*
 * Implements a generic binding list that can start on a caller-supplied array and switches to a
 * List<T> on the first insertion or removal. Reads, writes, searches and copies go to whichever
 * store is active, and a non-null _list means list mode. Changes raise ListChanged through
 * FireChanged, and insertions first raise AddingNew, both only while RaiseListChangedEvents is
 * true. Sorting, finding and index operations throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Visualizer.Tools
{

    public class VizBindingList<T> : IList<T>, IBindingList
    {
        #region Constructors

        /// <summary>
        /// Keeps a reference to init rather than a copy, so writes through the indexer change the
        /// caller's array until the first insertion or removal; setting _list to null selects array
        /// mode.
        /// </summary>
        public VizBindingList(T[] init) : this() {
            _array = init;
            _list = null;
        }

        /// <summary>
        /// Starts in list mode with an empty list and events on.
        /// </summary>
        public VizBindingList() {
            RaiseListChangedEvents = true;
            _list = new List<T>();
        }

        #endregion

        #region Properties
        public bool RaiseListChangedEvents { get; set; }
        #endregion
            #region Public Methods
        /// <summary>
        /// Reset is raised with both indices -1.
        /// </summary>
        public void ResetBindings() {
            FireChanged(ListChangedType.Reset, -1, -1);
        }

        #endregion

        #region Privates
        private T[] _array;
        private List<T> _list;
        #endregion

        #region IBindingList implementation

        /// <summary>
        /// Appends default(T) through Insert, so AddingNew and ItemAdded fire, and returns the
        /// stored value; a value supplied by an AddingNew handler is not used.
        /// </summary>
        public T AddNew() {
            Insert(Count, default(T));
            return this[Count - 1];
        }

        public event AddingNewEventHandler AddingNew;

        /// <summary>
        /// AddingNew receives the value about to be inserted.
        /// </summary>
        private void FireAdding(T newValue) {
            if(RaiseListChangedEvents && AddingNew != null) {
                AddingNew(this, new AddingNewEventArgs(newValue));
            }
        }
        public event ListChangedEventHandler ListChanged;

        private void FireChanged(ListChangedType listChangedType, int newIndex, int oldIndex) {
            if(RaiseListChangedEvents && ListChanged != null) {
                ListChanged(this, new ListChangedEventArgs(listChangedType, newIndex, oldIndex));
            }
        }

        #region Hiding
        object IBindingList.AddNew() {
            return AddNew();
        }
        #endregion

        public bool AllowEdit {
            get { return true; }
        }

        public bool AllowNew {
            get { return true; }
        }

        public bool AllowRemove {
            get { return true; }
        }

        public bool IsSorted {
            get { return false; }
        }

        /// <summary>
        /// In array mode this returns the stored array itself, not a copy.
        /// </summary>
        public T[] ToArray() {
            if(_list != null) {
                return _list.ToArray();
            } else {
                return _array;
            }
        }

        #region Unimplemented

        public ListSortDirection SortDirection {
            get { return ListSortDirection.Ascending; }
        }

        public bool SupportsChangeNotification {
            get { return true; }
        }

        public bool SupportsSearching {
            get { return true; }
        }

        public bool SupportsSorting {
            get { return false; }
        }

        #endregion
        #endregion

        #region IList Implementation
        public void Add(T item) {
            Insert(Count, item);
        }

        #region Hiding
        /// <summary>
        /// Items are always appended, so the new position is Count - 1.
        /// </summary>
        int IList.Add(object value) {
            Add((T)value);
            return Count - 1;
        }
        #endregion
        /// <summary>
        /// In array mode the store becomes an empty array and stays in array mode; either way, one
        /// Reset is raised.
        /// </summary>
        public void Clear() {
            if(_list != null) {
                _list.Clear();
            } else {
                _array = new T[0];
            }
            FireChanged(ListChangedType.Reset, -1, -1);
        }

        public bool Contains(T value) {
            if(_list != null) {
                return _list.Contains(value);
            }
            return _array.Contains(value);
        }
        #region Hiding
        bool IList.Contains(object value) {
            return Contains((T)value);
        }
        #endregion

        /// <summary>
        /// In array mode the array is copied into a list first and the call repeats in list mode.
        /// AddingNew fires before the insert, and ItemAdded with the index fires after it.
        /// </summary>
        public void Insert(int index, T value) {
            if(_list != null) {
                FireAdding(value);
                _list.Insert(index, value);

                FireChanged(ListChangedType.ItemAdded, index, -1);
            } else {
                SwitchToList();
                Insert(index, value);
            }
        }
        /// <summary>
        /// A capacity of Count + 1 leaves room for the pending insertion; once the array reference
        /// is dropped, later changes no longer reach the caller's array.
        /// </summary>
        private void SwitchToList() {
            _list = new List<T>(Count + 1);
            _list.AddRange(_array);
            _array = null;
        }

        #region Hiding
        void IList.Insert(int index, object value) {
            Insert(index, (T)value);
        }
        #endregion

        public int IndexOf(T value) {
            if(_list != null) {
                return _list.IndexOf(value);
            }
            for(int i = 0; i < _array.Length; i++) {
                if(EqualityComparer<T>.Default.Equals(_array[i], value)) { return i; }
            }
            return -1;
        }
        #region Hiding
        public int IndexOf(object value) {
            return IndexOf((T)value);
        }
        #endregion

        public void CopyTo(T[] array, int index) {
            if(_list != null) {
                _list.CopyTo(array, index);
            } else {
                _array.CopyTo(array, index);
            }
        }
        #region Hiding
        /// <summary>
        /// In list mode the items are first copied to a temporary array.
        /// </summary>
        public void CopyTo(Array array, int index) {
            if(_list != null) {
                _list.ToArray().CopyTo(array, index);
            } else {
                _array.CopyTo(array, index);
            }
        }
        #endregion

        #region Unimplemented
        public bool IsFixedSize {
            get { return false; }
        }

        public bool IsReadOnly {
            get { return false; }
        }
        #endregion

        /// <summary>
        /// Only the first equal item is removed, and the result reports whether one was found.
        /// </summary>
        public bool Remove(T item) {
            var result = IndexOf(item);
            if(result >= 0) {
                RemoveAt(result);
            }
            return result >= 0;
        }
        #region Hiding
        public void Remove(object value) {
            Remove((T)value);
        }
        #endregion

        /// <summary>
        /// As in Insert, array mode converts to a list first; ItemDeleted carries the removed index
        /// and -1.
        /// </summary>
        public void RemoveAt(int index) {
            if(_list != null) {
                _list.RemoveAt(index);
                FireChanged(ListChangedType.ItemDeleted, index, -1);
            } else {
                SwitchToList();
                RemoveAt(index);
            }
        }

        /// <summary>
        /// Setting raises ItemChanged with index as both the new and the old index.
        /// </summary>
        public T this[int index] {
            get {
                if(_list != null) return _list[index];
                return _array[index];
            }
            set {
                if(_list != null) {
                    _list[index] = value;
                } else {
                    _array[index] = value;
                }
                FireChanged(ListChangedType.ItemChanged, index, index);
            }
        }

        #region Hiding
        object IList.this[int index] {
            get { return this[index]; }
            set { this[index] = (T)value; }
        }
        #endregion

        #region Unimplemented

        public int Count {
            get { return (_list != null ? _list.Count : _array.Length); }
        }

        public bool IsSynchronized {
            get { return (_list == null && _array.IsSynchronized); }
        }

        /// <summary>
        /// In list mode there is no sync root, and IsSynchronized reports false.
        /// </summary>
        public object SyncRoot {
            get { return (_list == null ? _array.SyncRoot : null); }
        }

        /// <summary>
        /// Count and the indexer are read on every step, so changes made during enumeration alter
        /// what is yielded instead of throwing.
        /// </summary>
        public IEnumerator<T> GetEnumerator() {
            for(int i = 0; i < Count; i++) { yield return this[i]; }
        }

        #region Hiding
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
        #endregion
        #endregion
        #endregion

        #region Hiding

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction) {
            throw new NotSupportedException();
        }

        public int Find(PropertyDescriptor property, object key) {
            throw new NotSupportedException();
        }

        public void AddIndex(PropertyDescriptor property) {
            throw new NotSupportedException();
        }

        public void RemoveIndex(PropertyDescriptor property) {
            throw new NotSupportedException();
        }

        public void RemoveSort() {
            throw new NotSupportedException();
        }

        public PropertyDescriptor SortProperty {
            get { return null; }
        }
        #endregion
    }
}
