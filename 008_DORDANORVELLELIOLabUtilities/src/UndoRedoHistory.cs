/*
 * Keeps a bounded undo history and a redo history of mementos for one owner object, with index 0
 * of each list as the newest entry. Restoring a memento returns an inverse that goes onto the
 * other list. Between StartCompoundUndoableEvent and EndCompoundUndoableEvent, SaveMemento adds to
 * the open CompoundMemento, which is recorded as one entry when the outermost group ends. Flags
 * reject re-entrant Undo, Redo and Do calls.
 */
using DORDANOR.VELLELIO.Lab.DataTypes;
using System;
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.Utilities {
    public class UndoRedoHistory<T> {
        public event Action UndoRedoHistoryChanged;
        private bool _undoing;
        private bool _redoing;
        private bool _doing;
        private bool _undoRedoEventDisprovalRecieved;
        private readonly List<IMemento<T>> _undoStack = new List<IMemento<T>>();
        private readonly List<IMemento<T>> _redoStack = new List<IMemento<T>>();
        /// <summary>
        /// Replaced by the constructor argument; limits only the undo list.
        /// </summary>
        private int _maxHistoryLength = 10;

        private int MaxHistoryLength {
            get { return _maxHistoryLength; }
            set { _maxHistoryLength = value; }
        }

        private T Owner { get; set; }

        public UndoRedoHistory(T owner, int maxHistoryLength) {
            Owner = owner;
            MaxHistoryLength = maxHistoryLength;
        }

        public bool UndoPossible {
            get { return _undoStack.Count > 0; }
        }

        public bool RedoPossible {
            get { return _redoStack.Count > 0; }
        }

        /// <summary>
        /// Callers must check UndoPossible first, since index 0 of an empty list throws
        /// ArgumentOutOfRangeException. A null inverse leaves nothing to redo.
        /// </summary>
        public void Undo() {
            if (_undoing) {
                throw new InvalidOperationException("Recursive undo");
            }

            _undoing = true;

            IMemento<T> memento = _undoStack[0];
            _undoStack.RemoveAt(0);
            IMemento<T> inverse = memento.Restore(Owner);
            if (inverse != null) {
                _redoStack.Insert(0, inverse);
            }

            _undoing = false;
            RaiseUndoRedoHistoryChangedEvent();
        }

        public void Redo() {
            if (_redoing) {
                throw new InvalidOperationException("Recursive redo");
            }

            _redoing = true;

            IMemento<T> memento = _redoStack[0];
            _redoStack.RemoveAt(0);
            IMemento<T> inverse = memento.Restore(Owner);
            if (inverse != null) {
                _undoStack.Insert(0, inverse);
            }

            _redoing = false;
            RaiseUndoRedoHistoryChangedEvent();
        }

        /// <summary>
        /// A new memento clears redo; with MaxHistoryLength 10 and 10 entries, the insert makes 11
        /// and RemoveRange(10, 1) drops the oldest. Empty compounds are ignored, and no change
        /// event is raised here; the callers raise it.
        /// </summary>
        public void Do(IMemento<T> m) {
            if (m is CompoundMemento<T> && (m as CompoundMemento<T>).CountInternal == 0) {
                return;
            }
            if (_doing) {
                throw new InvalidOperationException("Recursive do");
            }

            _doing = true;
            _redoStack.Clear();
            _undoStack.Insert(0, m);
            if (_undoStack.Count > MaxHistoryLength) {
                _undoStack.RemoveRange(MaxHistoryLength, _undoStack.Count - MaxHistoryLength);
            }

            _doing = false;
        }

        public void Clear() {
            _undoStack.Clear();
            _redoStack.Clear();
            RaiseUndoRedoHistoryChangedEvent();
        }

        public CompoundMemento<T> CompoundMemento { get; set; }

        /// <summary>
        /// A call while a group is open nests a child compound instead of starting a new group;
        /// only the outermost start resets the disproval flag.
        /// </summary>
        public void StartCompoundUndoableEvent(IUndoable sender) {
            if (CompoundMemento != null) {
                CompoundMemento.AddCompound(new CompoundMemento<T>(sender));
            }
            else {
                _undoRedoEventDisprovalRecieved = false;
                CompoundMemento = new CompoundMemento<T>(sender);
            }
        }

        public void SaveMemento(IMemento<T> clientMemento) {
            // Marks the shared document data as changed for every saved memento, even one that
            // only joins an open compound.
            VizPersistentData.Data.IsDirty = true;
            if (CompoundMemento != null) {
                CompoundMemento.Add(clientMemento);
            }
            else {
                Do(clientMemento);
                RaiseUndoRedoHistoryChangedEvent();
            }
        }

        public void EndCompoundUndoableEvent() {
            if (CompoundMemento == null) {
                throw new InvalidOperationException("numberOfTabs compound event was started");
            }

            // A null result from EndNestedCompound is taken as the outermost group closing; the
            // compound is then recorded unless empty or disproved, and the group state is cleared
            // either way.
            if (CompoundMemento.EndNestedCompound() == null) {
                if (CompoundMemento.CountInternal != 0 && !_undoRedoEventDisprovalRecieved) {
                    Do(CompoundMemento);
                    RaiseUndoRedoHistoryChangedEvent();
                }

                CompoundMemento = null;
                _undoRedoEventDisprovalRecieved = false;
            }
        }

        /// <summary>
        /// Discards the whole outer group at its end, even when called inside a nested group.
        /// </summary>
        public void DisproveCompoundUndoableEvent() {
            _undoRedoEventDisprovalRecieved = true;
        }

        private void RaiseUndoRedoHistoryChangedEvent() {
            if (UndoRedoHistoryChanged != null) {
                UndoRedoHistoryChanged.Invoke();
            }
        }
    }
}
