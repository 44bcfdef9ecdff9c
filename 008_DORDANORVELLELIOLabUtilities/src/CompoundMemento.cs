/*
 * Groups mementos so they restore as one step, played back in reverse order of addition. While a
 * nested compound is open, Add passes new mementos down to the innermost open level.
 * EndNestedCompound closes that level and folds it into its parent if it holds anything. Restore
 * collects the non-null results into a new compound, which is the matching opposite step, or
 * returns null if there are none.
 */
using System;
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.Utilities {
    public class CompoundMemento<T> : IMemento<T> {
        private readonly List<IMemento<T>> _mementos = new List<IMemento<T>>();
        private IUndoable _sender = null;
        public CompoundMemento(IUndoable sender = null) {
            _sender = sender;
        }
        /// <summary>
        /// Throws on an empty compound. The result is built without a sender, so its ToString shows
        /// no sender prefix.
        /// </summary>
        public IMemento<T> Restore(T target) {
            CompoundMemento<T> restoredMemento = new CompoundMemento<T>();
            if (_mementos.Count == 0) {
                throw new InvalidOperationException("Cannot be empty");
            }
            // Going backwards means the change added last is undone first.
            for (int i = _mementos.Count - 1; i >= 0; i--) {

                IMemento<T> subrestoredMemento = _mementos[i].Restore(target);
                if (subrestoredMemento != null) {
                    restoredMemento.Add(subrestoredMemento);
                }
            }
            if (restoredMemento.CountInternal != 0) {
                return restoredMemento;
            } else {
                return null;
            }
        }

        public void Add(IMemento<T> memento) {
            if (nestedCompound != null) {
                nestedCompound.Add(memento);
            } else {
                _mementos.Add(memento);
            }
        }

        private CompoundMemento<T> nestedCompound = null;
        /// <summary>
        /// Opens a new level below the innermost one already open, so levels nest to any depth.
        /// </summary>
        public void AddCompound(CompoundMemento<T> compoundMemento) {
            if (nestedCompound == null) {
                nestedCompound = compoundMemento;
            } else {
                nestedCompound.AddCompound(compoundMemento);
            }
        }
        /// <summary>
        /// Recurses down to the level just above the innermost open one, closes that innermost
        /// level and returns the compound that absorbed it; returns null when nothing is open.
        /// Example: A holds open B, and B holds open C; A.EndNestedCompound reaches B, which closes
        /// C, adds C to itself if C is non-empty, and returns B.
        /// </summary>
        public CompoundMemento<T> EndNestedCompound() {
            if (nestedCompound != null) {
                if (nestedCompound.nestedCompound != null) {
                    CompoundMemento<T> restoredCompound = nestedCompound.EndNestedCompound();
                    if (restoredCompound == null) {
                        return nestedCompound;
                    } else {
                        return restoredCompound;
                    }
                } else {
                    CompoundMemento<T> compoundMemento = nestedCompound;
                    // The field must be cleared before Add, or Add would route the closed compound
                    // back into itself.
                    nestedCompound = null;
                    if (compoundMemento.CountInternal > 0) {
                        Add(compoundMemento);
                    }
                    return this;
                }
            } else {
                return null;
            }
        }
        /// <summary>
        /// Counts direct entries only: a closed nested compound counts as one, and a level that is
        /// still open counts as none.
        /// </summary>
        public int CountInternal { get { return _mementos.Count; } }
        internal List<IMemento<T>> Mementos => _mementos;
        public override string ToString() {
            String result = ": ";
            for (int i = 0; i < _mementos.Count; i++) {
                result += _sender?.ToString() + " :#" + i.ToString() + "= " + _mementos[i]?.ToString();
            }
            return result;
        }
    }
}
