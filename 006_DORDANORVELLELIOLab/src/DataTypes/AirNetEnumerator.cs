using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Visualizer.Tools;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    class AirNetEnumerator : IEnumerator<AirNetEnumerableItem>
    {
        private AirNetEnumerable _airNetEnumerable;

        private AirNetEnumerableItem _Current;
        private List<int> _nextNodesIndexes = new List<int>();
        private List<int> _checkedNodesIndexes = new List<int>();
        public AirNetEnumerator(AirNetEnumerable airNetEnumerable)
        {
            _airNetEnumerable = airNetEnumerable;
        }

        public AirNetEnumerableItem Current
        {
            get { return _Current; }
        }

        public void Dispose()
        {
        }

        object IEnumerator.Current
        {
            get { return _Current; }
        }

        public bool MoveNext()
        {
            // A null current item marks a new or reset enumerator.
            if (_Current == null)
            {
                return SetFirst();
            }
            else
            {
                return SetNext();
            }
        }

        private bool SetNext()
        {
            if (_nextNodesIndexes.Count > 0)
            {
                int I = _nextNodesIndexes[0];
                _Current = new AirNetEnumerableItem(
                    _airNetEnumerable.Components[I],
                    _airNetEnumerable.PrevNodes[I],
                    _airNetEnumerable.NextNodes[I]);

                _checkedNodesIndexes.Add(I);
                _nextNodesIndexes.RemoveAt(0);
                AddNextIndexes();
                return true;
            }
            // Once the queue is empty MoveNext returns false, and Current keeps the last item.
            return false;
        }

        private bool SetFirst()
        {
            // FirstOrDefault yields 1 when some previous node is 1 and otherwise the int default
            // 0, so with no 1 the search falls back to the first entry whose previous node is 0.
            int nodeNumber = _airNetEnumerable.PrevNodes.FirstOrDefault((el) => { return el == 1; });
            int I = _airNetEnumerable.PrevNodes.IndexOf(nodeNumber);
            if (I >= 0)
            {
                _Current = new AirNetEnumerableItem(
                    _airNetEnumerable.Components[I],
                    _airNetEnumerable.PrevNodes[I],
                    _airNetEnumerable.NextNodes[I]);
                _checkedNodesIndexes.Add(I);
                AddNextIndexes();
                return true;
            }
            // With no start entry, IndexOf gives -1 and enumeration throws instead of yielding an
            // empty sequence.
            throw new InvalidOperationException();
        }

        private void AddNextIndexes()
        {
            for (int i = 0; i < _airNetEnumerable.PrevNodes.Count; i++)
            {
                // Example: PrevNodes [1,2,2] and NextNodes [2,3,4] start at index 0, then queue
                // indexes 1 and 2 in that order.
                if (_airNetEnumerable.PrevNodes[i] == _Current.NextNode)
                {
                    if (!_checkedNodesIndexes.Contains(i) && !_nextNodesIndexes.Contains(i))
                    {
                        _nextNodesIndexes.Add(i);
                    }
                }
            }
        }

        public void Reset()
        {
            _nextNodesIndexes.Clear();
            _checkedNodesIndexes.Clear();
            _Current = null;
        }
    }
}
