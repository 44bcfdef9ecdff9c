/*
 * Wraps an inner BindingList<T> so that several threads can use it as an IBindingList. Reads run
 * on the calling thread under a reader lock. Most changes first check the current thread: on the
 * dispatcher thread they run the matching Do method at once, and otherwise they queue it there.
 * Each Do method holds the writer lock around the inner call. Changes to the inner list come back
 * out through ListChanged with this wrapper as sender. The indexer setter, RaiseListChangedEvents
 * and the two reset methods skip the dispatcher and run on the calling thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Threading;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Wraps a BindingList behind a ReaderWriterLock. Mutations run on the dispatcher of the thread
    /// that constructed the instance; calls from other threads are queued with BeginInvoke and
    /// return before the change is applied, except AddNew, which waits for its new item.
    /// </summary>
    public class SafeBindingList<T> : IBindingList
    {
        //Locked ReaderWriterlock
        //Marshaling from the Main Thread (because of the different threads)


        //for possible sync through dispatcher...
        private Dispatcher dispatcher;

        //schützt die originale Liste
        BindingList<T> collection = new BindingList<T>();

        //Object to lock
        ReaderWriterLock sync = new ReaderWriterLock();

        public SafeBindingList()
        {
            // CurrentDispatcher belongs to the constructing thread. Queued changes run only while
            // that thread keeps processing its dispatcher queue.
            dispatcher = Dispatcher.CurrentDispatcher;
            //Für Änderungen an den Widgets
            //Das ist nötig, da man ja auch von aussen auf die Liste zugreifen können will, die in OrigBeh gehalten wird
            collection.ListChanged += collection_ListChanged;
        }

        private void collection_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Handlers run on whichever thread changed the inner list, usually the dispatcher
            // thread. For changes made in Do methods they also run while the writer lock is held.
            // ReaderWriterLock lets that thread take reader locks as well, so handlers may read
            // this list.
            ListChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Only the span between the two indexes matters. AddRange(3, 5) appends three default(T)
        /// items at the end, whatever the list length, and an indEnd below indStart adds nothing.
        /// </summary>
        public void AddRange(int indStart, int indEnd)
        {
            if (Thread.CurrentThread == dispatcher.Thread)
            {
                DoAddRange(indStart, indEnd);
            }
            else
            {
                // Calls queued with BeginInvoke at the same priority run in the order they were
                // queued, so changes from one thread are applied in sequence.
                dispatcher.BeginInvoke((Action)(() => { DoAddRange(indStart, indEnd); }));
            }
        }

        /// <summary>
        /// This uses no lock and no dispatcher. Setting false on the inner list also silences this
        /// wrapper's ListChanged, because the wrapper only relays inner events.
        /// </summary>
        public bool RaiseListChangedEvents
        {
            get
            {
                return collection.RaiseListChangedEvents;
            }
            set
            {
                collection.RaiseListChangedEvents = value;
            }
        }

        /// <summary>
        /// BindingList.ResetBindings raises a Reset ListChanged, here on the calling thread and
        /// without the lock.
        /// </summary>
        public void ResetBindings()
        {
            collection.ResetBindings();
        }

        /// <summary>
        /// Same effect as ResetBindings.
        /// </summary>
        public void OnListCchanged()
        {
            collection.ResetBindings();
        }

        private void DoAddRange(int indStart, int indEnd)
        {
            //Safe read/write access
            sync.AcquireWriterLock(Timeout.Infinite);

            // Each Add raises its own ItemAdded event, so a range of n items gives n notifications
            // unless RaiseListChangedEvents is false.
            for (int i = indStart; i <= indEnd; i++)
            {
                collection.Add(default(T));
            }

            sync.ReleaseWriterLock();
        }

        #region IBindingList Members

        public void AddIndex(PropertyDescriptor property)
        {
            if (Thread.CurrentThread == dispatcher.Thread)
            {
                DoAddIndex(property);
            }
            else
            {
                dispatcher.BeginInvoke((Action)(() => { DoAddIndex(property); }));
            }
        }


        private void DoAddIndex(PropertyDescriptor property)
        {
            ////Safe read/write access
            sync.AcquireWriterLock(Timeout.Infinite);

            ((IBindingList)collection).AddIndex(property);

            sync.ReleaseWriterLock();
        }

        /// <summary>
        /// Off the dispatcher thread this call blocks until DoAddNew has run there, so it returns
        /// only if that thread is free to process its queue.
        /// </summary>
        public object AddNew()
        {
            if (Thread.CurrentThread == dispatcher.Thread)
            {
                return DoAddNew();
            }
            else
            {
                // Waits for the dispatcher, because the caller needs the new item.
                return dispatcher.Invoke((Delegate)new Func<object>(DoAddNew));
            }
        }

        /// <summary>
        /// BindingList.AddNew creates the item through the AddingNew event or T's parameterless
        /// constructor, then appends it and raises ItemAdded under the writer lock.
        /// </summary>
        private object DoAddNew()
        {
            ////Safe read/write access
            sync.AcquireWriterLock(Timeout.Infinite); object res = collection.AddNew();

            sync.ReleaseWriterLock();

            return res;
        }



        /// <summary>
        /// Getters like this take the reader lock, so several threads can read at once but must
        /// wait while a Do method holds the writer lock.
        /// </summary>
        public bool AllowEdit
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite);

                bool res = collection.AllowEdit;

                sync.ReleaseReaderLock();

                return res;
            }
        }

        public bool AllowNew
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite);
                bool res = collection.AllowNew;

                sync.ReleaseReaderLock();

                return res;
            }
        }

        public bool AllowRemove
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite);
                bool res = collection.AllowRemove;

                sync.ReleaseReaderLock();

                return res;
            }
        }

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            if (Thread.CurrentThread == dispatcher.Thread)
            {
                DoApplySort(property, direction);
            }
            else
            {
                dispatcher.BeginInvoke((Action)(() => { DoApplySort(property, direction); }));
            }
        }

        private void DoApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            ////Safe read/write access
            sync.AcquireWriterLock(Timeout.Infinite);

            ((IBindingList)collection).ApplySort(property, direction);

            sync.ReleaseWriterLock();
        }

        public int Find(PropertyDescriptor property, object key)
        {
            ////Safe read access
            sync.AcquireReaderLock(Timeout.Infinite); int res = ((IBindingList)collection).Find(property, key);

            sync.ReleaseReaderLock();

            return res;
        }

        public bool IsSorted
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite); bool res = ((IBindingList)collection).IsSorted;

                sync.ReleaseReaderLock();

                return res;
            }
        }

        /// <summary>
        /// Raised by collection_ListChanged for every event of the inner list.
        /// </summary>
        public event ListChangedEventHandler ListChanged;

        public void RemoveIndex(PropertyDescriptor property)
        {
            if (Thread.CurrentThread == dispatcher.Thread)
            {
                DoRemoveIndex(property);
            }
            else
            {
                dispatcher.BeginInvoke((Action)(() => { DoRemoveIndex(property); }));
            }
        }

        private void DoRemoveIndex(PropertyDescriptor property)
        {
            ////Safe read/write access
            sync.AcquireWriterLock(Timeout.Infinite);

            ((IBindingList)collection).RemoveIndex(property);

            sync.ReleaseWriterLock();
        }

        public void RemoveSort()
        {
            if (Thread.CurrentThread == dispatcher.Thread)
            {
                DoRemoveSort();
            }
            else
            {
                dispatcher.BeginInvoke((Action)(() => { DoRemoveSort(); }));
            }
        }

        private void DoRemoveSort()
        {
            ////Safe read/write access
            sync.AcquireWriterLock(Timeout.Infinite);
            ((IBindingList)collection).RemoveSort(); sync.ReleaseWriterLock();
        }

        public ListSortDirection SortDirection
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite); ListSortDirection res = ((IBindingList)collection).SortDirection;

                sync.ReleaseReaderLock();

                return res;
            }
        }

        public PropertyDescriptor SortProperty
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite);

                PropertyDescriptor res = ((IBindingList)collection).SortProperty;

                sync.ReleaseReaderLock();
                return res;
            }
        }

        public bool SupportsChangeNotification
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite);

                bool res = ((IBindingList)collection).SupportsChangeNotification;

                sync.ReleaseReaderLock();

                return res;
            }
        }

        public bool SupportsSearching
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite);

                bool res = ((IBindingList)collection).SupportsSearching;

                sync.ReleaseReaderLock();

                return res;
            }
        }

        /// <summary>
        /// A plain BindingList&lt;T&gt; reports false for both sorting and searching. Its ApplySort
        /// and Find therefore throw NotSupportedException, and for a queued ApplySort that happens
        /// on the dispatcher thread.
        /// </summary>
        public bool SupportsSorting
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite);

                bool res = ((IBindingList)collection).SupportsSorting;

                sync.ReleaseReaderLock();

                return res;
            }
        }

        #endregion

        #region IList Members

        public int Add(object value)
        {
            if (Thread.CurrentThread == dispatcher.Thread)
            {
                // On the dispatcher thread the item is already in the list, so Count - 1 is its
                // index.
                DoAdd(value);
                //Aufruf nicht gethreadsafe...
                return collection.Count - 1;
            }
            else
            {
                // Here the add is only queued, so the result is the index of the current last
                // item: 3 for a list of four, and -1 for an empty one.
                dispatcher.BeginInvoke((Action)(() => { DoAdd(value); }));
                //Aufruf nicht gethreadsafe...
                return collection.Count - 1;
            }
        }

        private void DoAdd(object value)
        {
            //Safe read/write access
            sync.AcquireWriterLock(Timeout.Infinite);
            // A value that is not a T throws InvalidCastException here. When the call was queued,
            // that happens on the dispatcher thread, so the caller of Add does not see it.
            collection.Add((T)value);

            sync.ReleaseWriterLock();
        }

        /// <summary>
        /// BindingList raises a single Reset event on Clear rather than one ItemDeleted per item.
        /// </summary>
        public void Clear()
        {
            if (Thread.CurrentThread == dispatcher.Thread)
            {
                DoClear();
            }
            else
            {
                dispatcher.BeginInvoke((Action)(() => { DoClear(); }));
            }
        }

        private void DoClear()
        {
            ////Safe read/write access
            sync.AcquireWriterLock(Timeout.Infinite); collection.Clear(); sync.ReleaseWriterLock();
        }

        /// <summary>
        /// The cast runs on the calling thread, so a value of another type throws instead of
        /// returning false.
        /// </summary>
        public bool Contains(object value)
        {
            ////Safe read access
            sync.AcquireReaderLock(Timeout.Infinite); bool res = collection.Contains((T)value);

            sync.ReleaseReaderLock();

            return res;
        }

        /// <summary>
        /// IList.IndexOf on the inner list returns -1 for a value of another type rather than
        /// throwing.
        /// </summary>
        public int IndexOf(object value)
        {
            ////Safe read access
            sync.AcquireReaderLock(Timeout.Infinite); int res = ((IList)collection).IndexOf(value);

            sync.ReleaseReaderLock();

            return res;
        }

        /// <summary>
        /// The index is checked only when DoInsert runs, against the list as it is at that moment.
        /// </summary>
        public void Insert(int index, object value)
        {
            if (Thread.CurrentThread == dispatcher.Thread)
            {
                DoInsert(index, value);
            }
            else
            {
                dispatcher.BeginInvoke((Action)(() => { DoInsert(index, value); }));
            }
        }

        private void DoInsert(int index, object value)
        {
            ////Safe read/write access
            sync.AcquireWriterLock(Timeout.Infinite);

            // An index past Count is ignored silently instead of throwing; inserting at Count
            // appends. A negative index still reaches Insert and throws.
            if (collection.Count < index)
            {
                sync.ReleaseWriterLock(); return;
            }

            collection.Insert(index, (T)value);

            sync.ReleaseWriterLock();
        }

        public bool IsFixedSize
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite); bool res =

                ((IList)collection).IsFixedSize; sync.ReleaseReaderLock(); return res;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite);

                bool res = ((IList)collection).IsReadOnly;

                sync.ReleaseReaderLock();

                return res;
            }
        }

        public void Remove(object value)
        {
            if (Thread.CurrentThread == dispatcher.Thread)
            {
                DoRemove((T)value);
            }
            else
            {
                // The cast is inside the lambda, so for queued calls a value of the wrong type
                // fails on the dispatcher thread.
                dispatcher.BeginInvoke((Action)(() => { DoRemove((T)value); }));
            }
        }

        /// <summary>
        /// Remove drops this bool result, because IList makes Remove void. An absent item returns
        /// false without changing the list or raising an event.
        /// </summary>
        private bool DoRemove(T item)
        {
            ////Safe read/write access
            sync.AcquireWriterLock(Timeout.Infinite);

            if (collection.IndexOf(item) == -1)
            {
                sync.ReleaseWriterLock();
                return false;
            }

            bool result = collection.Remove(item);

            sync.ReleaseWriterLock();

            return result;
        }

        public void RemoveAt(int index)
        {
            if (Thread.CurrentThread == dispatcher.Thread)
            {
                DoRemoveAt(index);
            }
            else
            {
                dispatcher.BeginInvoke((Action)(() => { DoRemoveAt(index); }));
            }
        }

        private void DoRemoveAt(int index)
        {
            ////Safe read/write access
            sync.AcquireWriterLock(Timeout.Infinite);
            // An index at or past Count is ignored; a negative index still reaches RemoveAt and
            // throws.
            if (collection.Count == 0 || collection.Count <= index)
            {
                sync.ReleaseWriterLock();
                return;
            }
            else
            {
                collection.RemoveAt(index);
            }

            sync.ReleaseWriterLock();
        }

        public object this[int index]
        {
            // Reads the live item, so a change queued on the dispatcher may or may not have run
            // yet.
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite); T res = collection[index]; sync.ReleaseReaderLock(); return res;
            }

            // Unlike the other changes, the setter does not use the dispatcher. It runs on the
            // calling thread under the writer lock, so its ItemChanged event fires there. With
            // three items, setting index 3 does nothing and index -1 throws.
            set
            {
                ////Safe read/write access
                sync.AcquireWriterLock(Timeout.Infinite);

                if (collection.Count == 0 || collection.Count <= index)
                {
                    sync.ReleaseWriterLock(); return;
                }

                collection[index] = (T)value;

                sync.ReleaseWriterLock();
            }
        }

        public void CopyTo(Array array, int index)
        {
            ////Safe read access
            sync.AcquireReaderLock(Timeout.Infinite);

            // Copies a snapshot taken under the lock. The target array must accept T and have room
            // from index onward.
            collection.ToArray().CopyTo(array, index);

            sync.ReleaseReaderLock();
        }

        /// <summary>
        /// Count can change between this read and any later call, since queued changes may run in
        /// between.
        /// </summary>
        public int Count
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite); int res = collection.Count; sync.ReleaseReaderLock(); return res;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite);

                // Reports the inner list's value, which describes that list rather than this
                // wrapper's locking.
                bool res = ((ICollection)collection).IsSynchronized;

                sync.ReleaseReaderLock();

                return res;
            }
        }

        public object SyncRoot
        {
            get
            {
                ////Safe read access
                sync.AcquireReaderLock(Timeout.Infinite);

                // Locking on this object does not coordinate with the ReaderWriterLock used here.
                object res = ((ICollection)collection).SyncRoot;

                sync.ReleaseReaderLock();

                return res;
            }
        }

        #endregion

        /// <summary>
        /// The lock covers only creating the enumerator; iteration reads the inner list after the
        /// lock is released.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            ////Safe read access
            sync.AcquireReaderLock(Timeout.Infinite); var res = collection.GetEnumerator(); sync.ReleaseReaderLock(); return res;
        }
    }
}
