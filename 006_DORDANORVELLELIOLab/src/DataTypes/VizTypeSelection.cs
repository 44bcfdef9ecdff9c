/*
 * Holds the selection as a flat list of status-tagged entries in _selectionList. Every add first
 * appends any missing ancestors as Partially entries, then places the element as Fully, either at
 * the tail or ahead of its siblings. Enumeration reads that list lazily at the moment it runs.
 * Counting, unit assignment, filtering against another selection and TopFullySelectedItem all work
 * from this enumeration or from the list. AddSelection resets the unit-category flag, so
 * AssignUnitCategory reruns after each change. Clear empties the list and the ignore list and
 * resets the view-type mask.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Selection over the VizType tree.
    ///
    /// Elements are added as fully selected; their parents are added as
    /// partially selected. The enumeration walks the fully selected
    /// sub-trees depth-first (DFS), skipping ignored elements, arrays
    /// and tables. IsCountInRange() checks that the number of elements
    /// matching a predicate is in a given range.
    /// </summary>
    public class VizTypeSelection : IEnumerable<VizTypeBase>
    {
        #region enum AddPosition, enum SelectionStatus

        /// <summary>
        /// Selects which of AddFullySelectedHead and AddFullySelectedTail places a new Fully entry.
        /// </summary>
        private enum AddPosition
        {
            Head,
            Tail,
        }

        /// <summary>
        /// Partially entries are yielded as themselves only. Fully entries are expanded into their
        /// subtree.
        /// </summary>
        private enum SelectionStatus
        {
            Fully,
            Partially,
        }

        #endregion

        #region class IVizTypeBaseWithSelectionStatus

        /// <summary>
        /// Pairs a node with its status; both fields are readonly, so an entry never changes after
        /// it is inserted.
        /// </summary>
        private class VizTypeBaseWithSelectionStatus
        {
            #region Construction

            public VizTypeBaseWithSelectionStatus (VizTypeBase vt, SelectionStatus selection)
            {
                Selection = selection;
                Variable = vt;
            }
            #endregion
            #region Override from Object

            public override string ToString ()
            {
                // Gives e.g. "Name(Fully)"; a null Variable gives just "(Fully)".
                return (Variable != null ? Variable.ToString () : "") + "(" + Selection.ToString () + ")";
            }

            #endregion
            #region Variables

            public readonly VizTypeBase Variable;
            public readonly SelectionStatus Selection;
            #endregion
        }

        #endregion

        #region Variables And Properties

        #region Assigned after the selection is done: PointedItem and IsToFilter

        /// <summary>
        /// Set by callers after selection; in this class it is read only by ToString.
        /// </summary>
        public VizTypeBase PointedItem { get; set; }


        public override string ToString ()
        {
            // Without a PointedItem the text is the type name followed by " null".
            return PointedItem != null ? PointedItem.LongName : base.ToString () + " null";
        }

        #endregion


        #region _recursionCutOffType

        /// <summary>
        /// Pay Attention: Debug only: Used for debugging in IsComponentCount ...
        /// </summary>
        private Type _recursionCutOffType;

        #endregion



        #region *** Definition of the selection ***

        #region List _selectionList

        /// <summary>
        /// Selected patchs on the top level.
        /// </summary>
        private readonly List<VizTypeBaseWithSelectionStatus> _selectionList = new List<VizTypeBaseWithSelectionStatus> ();

        #endregion

        #region Method IsCountInRange

        /// <summary>
        /// List entries, Partially ones included, are counted first with a lower bound of 0 and
        /// only max applied. A list already holding more than max matches is rejected without
        /// walking subtrees; the full enumeration then checks both bounds.
        /// </summary>
        public bool IsCountInRange (Func<VizTypeBase, bool> predicate, int min, int max)
        {
            if (!IsCountInRangeForTopSelected (predicate, 0, max))
            {
                return false;
            }

            //all selected patches (including children):
            return IsCountInRangeForAll (predicate, min, max);
        }

        #endregion

        #region Method IsComponentCountInRange

        /// <summary>
        /// Pay Attention: Debug only
        /// </summary>
        public bool IsComponentCountInRange (Func<VizTypeBase, bool> predicate, int min, int max)
        {
            // While set, enumeration does not descend below nodes whose exact runtime type is
            // VizTypeComponent; subclasses still expand.
            _recursionCutOffType = typeof (VizTypeComponent);

            try
            {
                if (!IsCountInRangeForTopSelected (predicate, 0, max))
                {
                    return false;
                }

                //all selected patches (including children):
                return IsCountInRangeForAll (predicate, min, max);
            }
            finally
            {
                // Runs even if the predicate throws, so later enumerations expand fully again.
                _recursionCutOffType = null;
            }
        }

        #endregion

        #region Helper methods for IsCountInRange

        /// <summary>
        /// Stops as soon as the count passes max.
        /// </summary>
        private bool IsCountInRangeForTopSelected (Func<VizTypeBase, bool> predicate, int min, int max)
        {
            int count = 0;

            for (int index = 0, cnt = this._selectionList.Count; index < cnt; index++)
            {
                if (predicate (this._selectionList[index].Variable))
                {
                    count++;
                }

                if (count > max)
                {
                    return false;
                }
            }

            return count >= min;
        }


        /// <summary>
        /// Walks the lazy enumeration and stops at max+1 matches, so large subtrees are not
        /// traversed to the end.
        /// </summary>
        private bool IsCountInRangeForAll (Func<VizTypeBase, bool> predicate, int min, int max)
        {
            int count = 0;
            foreach (var selected in this)
            {
                if (predicate (selected))
                {
                    count++;
                }

                //Not too much:
                if (count > max)
                {
                    return false;
                }
            }

            return count >= min;
        }

        #endregion

        #region Method AddFullySelectedElement AddPartiallySelectedElement
        public void AddFullySelectedElement (VizTypeBase el)
        {
            this.AddSelection (el, AddPosition.Tail);
        }

        /// <summary>
        /// Places the element before its siblings instead of at the end; parents are still appended
        /// at the tail.
        /// </summary>
        public void InsertHead (VizTypeBase el)
        {
            this.AddSelection (el, AddPosition.Head);
        }

        /// <summary>
        /// Ancestors go in before the element, so a Head insert can find its parent entry.
        /// </summary>
        private void AddSelection (VizTypeBase topFullySelected, AddPosition addPosition)
        {
            // Any change to the selection makes the next AssignUnitCategory call run again.
            this._unitCategoryAssigned = false;

            this.AddParents (topFullySelected);

            switch (addPosition)
            {
                case AddPosition.Head:
                    this.AddFullySelectedHead (topFullySelected, addPosition);
                    return;
                case AddPosition.Tail:
                    this.AddFullySelectedTail (topFullySelected, addPosition);
                    return;
                default:
                    return;
            }
        }
        private void AddFullySelectedTail (VizTypeBase topFullySelected, AddPosition addPosition)
        {
            this._selectionList.Add (new VizTypeBaseWithSelectionStatus (topFullySelected, SelectionStatus.Fully));
        }

        /// <summary>
        /// Inserts before the first entry with the same Parent. If there is none, the element goes
        /// right after the last entry that is its parent, or at index 0 when FindLastIndex gives
        /// -1. Example: [R(P), A, B] with A and B children of R; inserting C gives [R, C, A, B].
        /// </summary>
        private void AddFullySelectedHead (VizTypeBase topFullySelected, AddPosition addPosition)
        {
            int indexFirstWithSameParent = this._selectionList.FindIndex (el => el.Variable.Parent == topFullySelected.Parent);
            if (indexFirstWithSameParent >= 0)
            {
                this._selectionList.Insert (indexFirstWithSameParent, new VizTypeBaseWithSelectionStatus (topFullySelected, SelectionStatus.Fully));
            }
            else
            {
                int indexLastParent = this._selectionList.FindLastIndex (el => el.Variable == topFullySelected.Parent);
                this._selectionList.Insert (indexLastParent + 1, new VizTypeBaseWithSelectionStatus (topFullySelected, SelectionStatus.Fully));
            }
        }

        /// <summary>
        /// Walks up to the root and collects ancestors that no entry matches by PathnameLogical;
        /// references are not compared. An ancestor already present as Fully is not added again.
        /// The stack pops the root first, so ancestors are appended top-down.
        /// </summary>
        private void AddParents (VizTypeBase topFullySelected)
        {
            VizTypeBase currentParent = topFullySelected.Parent;
            Stack<VizTypeBase> partialSelParentStack = new Stack<VizTypeBase> ();
            while (currentParent != null)
            {
                // All() on an empty list is true, so the first add records every ancestor.
                if (this._selectionList.All (el => el.Variable.PathnameLogical != currentParent.PathnameLogical))
                {
                    partialSelParentStack.Push (currentParent);
                }
                currentParent = currentParent.Parent;
            }
            while (partialSelParentStack.Count > 0)
            {
                this._selectionList.Add (new VizTypeBaseWithSelectionStatus (partialSelParentStack.Pop (), SelectionStatus.Partially));
            }
        }

        #endregion

        #region Method GetTreeEnumerator IsSelectableType

        /// <summary>
        /// Iterator over the list as it stands when enumeration begins. Ignored entries are dropped
        /// at the top level and again per node. A node that is not selectable or is ignored is
        /// skipped together with its whole subtree, because children are pushed only after a node
        /// is yielded.
        /// </summary>
        private IEnumerator<VizTypeBase> GetTreeEnumerator ()
        {
            // Cached so the per-node Contains scan is skipped when nothing is ignored.
            bool ignoreListEmpty = this._ignoreList.Count == 0;
            var topLevelSelected = ignoreListEmpty ?
                _selectionList :
                this._selectionList.Where (el => !this._ignoreList.Contains (el.Variable));
            foreach (var selected in topLevelSelected)
            {
                //if not selected  => continue at forech (selected)
                //if all child are selected, return the selection el (root of the sub-tree)
                if (selected.Selection == SelectionStatus.Partially)
                {
                    yield return selected.Variable;
                }
                else
                {
                    // 20 is only the initial capacity; the stack grows as needed.
                    Stack<VizTypeBase> stack = new Stack<VizTypeBase> (20);
                    stack.Push (selected.Variable);
                    while (stack.Count > 0)
                    {
                        VizTypeBase taken = stack.Pop ();
                        if (IsSelectableType (taken))
                        {
                            if (ignoreListEmpty || !this._ignoreList.Contains (taken))
                            {
                                //extracted variable is not cutOff type => subsequent nodes are added to stack
                                //extracted variable is cutOff type => the return set doesn't contain subsequent nodes

                                yield return taken;

                                // When no cut-off is set, the null type never equals a real type,
                                // so every node expands.
                                if (taken is VizTypeNode && taken.GetType () != this._recursionCutOffType)
                                {
                                    VizTypeNode node = taken as VizTypeNode;

                                    // Children are pushed in reverse so they pop in index order,
                                    // giving a pre-order walk.
                                    for (int index = node.CildrenCount - 1; index >= 0; index--)
                                    {
                                        stack.Push (node[index]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Arrays and Tables can not be selectable.
        /// </summary>
        public static bool IsSelectableType (VizTypeBase item)
        {
            // VizTypeTableA is excluded as well.
            if (item is VizTypeArray || item is VizTypeTable || item is VizTypeTableA)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region IEnumerable
        /// <summary>
        /// Each call starts a fresh iterator, so results reflect the list when enumeration begins.
        /// </summary>
        public IEnumerator<VizTypeBase> GetEnumerator ()
        {
            return this.GetTreeEnumerator ();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
        {
            return this.GetTreeEnumerator ();
        }
        #endregion


        private bool _unitCategoryAssigned;

        /// <summary>
        /// Runs AssignUnitCategory on each VizTypeSingle the enumeration yields, then skips until
        /// the next add. Clear alone leaves the flag set.
        /// </summary>
        public void AssignUnitCategory ()
        {
            if (!this._unitCategoryAssigned)
            {
                foreach (var vtSingle in this.OfType<VizTypeSingle> ())
                {
                    vtSingle.AssignUnitCategory ();
                }
                this._unitCategoryAssigned = true;
            }
        }

        #endregion

        #endregion


        #region Query composition methods

        /// <summary>
        /// Clear also drops the ignore list and the disallowed view types. Each item is added as
        /// Fully, so its ancestors become Partially entries again.
        /// </summary>
        public void SetFrom (IEnumerable<VizTypeBase> source)
        {
            this.Clear ();
            foreach (VizTypeBase item in source)
            {
                AddFullySelectedElement (item);
            }
        }


        public void Clear ()
        {
            this._selectionList.Clear ();
            this._ignoreList.Clear ();
            this._diallowedViewTypes = 0;
        }

        /// <summary>
        /// Copies only the other selection's Fully entries; its ignore list and view-type mask are
        /// not taken over. Partially entries are rebuilt by AddSelection.
        /// </summary>
        public void AddRange (VizTypeSelection selection)
        {
            foreach (var selected in selection._selectionList.Where (el => el.Selection == SelectionStatus.Fully))
            {
                this.AddFullySelectedElement (selected.Variable);
            }
        }

        private readonly List<VizTypeBase> _ignoreList = new List<VizTypeBase> ();
        /// <summary>
        /// Duplicates are allowed; lookups use List.Contains with default equality.
        /// </summary>
        public void AddIgnored (VizTypeBase vT)
        {
            this._ignoreList.Add (vT);
        }

        /// <summary>
        /// Bit mask of view types that are not allowed.
        /// </summary>
        private int _diallowedViewTypes;

        /// <summary>
        /// Bits accumulate by OR. Example: adding 1 then 4 gives mask 5; IsViewTypeAllowed(2) is
        /// true, while 4 and 6 are false because any shared bit blocks.
        /// </summary>
        public void AddDisallowedViewType (int disallowedViewType)
        {
            this._diallowedViewTypes |= disallowedViewType;
        }

        public bool IsViewTypeAllowed (int viewType)
        {
            return (this._diallowedViewTypes & viewType) == 0;
        }

        #endregion

        #region Interpretation of the selection

        /// <summary>
        /// Returns null when nothing is Fully. With exactly one Fully entry, it climbs through
        /// parents having one node each. Example: R has only A, and A has only B; selecting B
        /// returns R. With several Fully entries, it returns the first one's parent if every Fully
        /// entry shares that parent; Partially entries are ignored. Otherwise it returns null.
        /// </summary>
        public VizTypeBase TopFullySelectedItem
        {
            get
            {
                if (this._selectionList.All (el => el.Selection != SelectionStatus.Fully))
                {
                    return null;
                }

                if (this._selectionList.Count (el => el.Selection == SelectionStatus.Fully) == 1)
                {
                    var selected = this._selectionList.First (el => el.Selection == SelectionStatus.Fully).Variable;
                    while (selected.Parent != null)
                    {
                        if ((selected.Parent as VizTypeNode).Nodes.Count > 1)
                        {
                            break;
                        }
                        selected = selected.Parent;
                    }
                    return selected;
                }
                else
                {
                    var retCandidat = this._selectionList.First (el => el.Selection == SelectionStatus.Fully).Variable.Parent as VizTypeNode;
                    if (this._selectionList.All (el => (el.Selection == SelectionStatus.Fully && el.Variable.Parent == retCandidat) || el.Selection == SelectionStatus.Partially))
                    {
                        return retCandidat;
                    }
                    else
                    {
                        return null;
                    }

                }
            }
        }

        /// <summary>
        /// In case Data Viewer filter is opened after DMB filter, Data Viewer is taking selection from DMB.
        /// This flag is here to know if selection should be filtered.
        /// </summary>
        public bool IsToFilter { get; set; }


        public VizTypeSelection GetFilteredBy (VizTypeSelection filterSelection)
        {
            VizTypeSelection retVal = new VizTypeSelection ();
            // ReSharper disable once ImplicitlyCapturedClosure
            List<string> filter = filterSelection.Where (el => VizTypeSelection.IsSelectableType (el) && el is VizTypeSingle)
                .ToList ().ConvertAll (el => GetElementFilterSignature (el));

            // Duplicate signatures collapse, and each lookup is a hash probe.
            HashSet<string> filterHash = new HashSet<string> (filter);

            // The result is a new selection with its own ancestor entries. This selection's ignore
            // list and view-type mask are not carried over.
            retVal.SetFrom (this.Where (el => el is VizTypeSingle && filterHash.Contains (GetElementFilterSignature (el))));
            return retVal;
        }

        /// <summary>
        /// Joins the name of a parent tagged "DisplayAsValue" with the element name, without a
        /// separator, e.g. "Inlet"+"T" gives "InletT". Otherwise only the name is used, so equally
        /// named elements under untagged parents match each other.
        /// </summary>
        private static string GetElementFilterSignature(VizTypeBase el)
        {
            var unitContainer = el.TryGetTaggedParent("DisplayAsValue");
            if (unitContainer != null)
            {
                return unitContainer.Name + el.Name;
            }

            // Use just the Name of variable
            return el.Name;
        }
        #endregion


    }

}
