using System.Collections;
using System.Collections.Generic;

namespace Visualizer.Tools
{
    public static class BindingListExtensions
    {
        public static SubList SubList(this IBindingListWithCourier source, IList<int> selectionMask) { return new SubList(source, selectionMask); }
    }

    /// <summary>
    /// Reads each item through the SubList indexer at the moment Current is asked.
    /// </summary>
    public class RangeListEnumerator : IEnumerator
    {
        SubList _list;

        /// <summary>
        /// Starts before the first item, so the first MoveNext lands on index 0.
        /// </summary>
        int _current = -1;

        public RangeListEnumerator(SubList list)
        {
            this._list = list ;
        }

        public object Current { get { return _list[_current]; } }

        public bool MoveNext()
        {
            _current++;
            return _current >= 0 && _current < _list.Count;
        }//end move next.

        public void Reset()
        {
            _current = -1; //because we starts our operation frm Move Next.
        }//end reset.
    }//end range list enumerator class.
}//end Visualizer.Tools
