/*
 * Keeps a tree node's named children in an observable dictionary and mirrors them in a flat list,
 * which the dictionary's change handler keeps in step. The same handler sets or clears each
 * child's Parent and raises AddedChild, so any change to Nodes also reparents children. Path
 * lookup walks backslash-separated IDs down through Nodes. At a VizDocument, a missing first
 * segment is retried after rewriting for numbered or grouped component names. Refresh merges a
 * tree of the same type into this one, CompareAndGetExcessive collects nodes that have no matching
 * counterpart, and GroupComponents and UngroupComponents restructure the children.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Dordanor.Multilingual;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeNode : VizTypeBase, IEnumerable<VizTypeBase>
    {
        /// <summary>
        /// Keyed by child ID. Parent links are set only by the CollectionChanged handler, so adding
        /// or removing through Nodes directly still reparents the child.
        /// </summary>
        protected internal VizObservableDictionary<string, VizTypeBase> _nodes;

        /// <summary>
        /// Mirror of the Nodes values, used by the indexer and CildrenCount. An Add appends to it
        /// and any other change rebuilds it. Sort reorders only this list.
        /// </summary>
        readonly List<VizTypeBase> _nodesList = new List<VizTypeBase>();

        /// <summary>
        /// Raised once for each added child. The event args carry the child itself, not its
        /// key-value pair.
        /// </summary>
        public event StructureChangeNotification AddedChild;

        public VizTypeNode()
            : base()
        {
            InitNode();
        }

        /// <summary>
        /// Name is resolved from the id through PublicResources, the same way InsertNode does it.
        /// </summary>
        public VizTypeNode(string id) :
            base()
        {
            ID = id;
            Name = PublicResources.ResolveID(id);
            InitNode();
        }

        /// <summary>
        /// The handler is unsubscribed before Clear, so the Clear does not reset children's Parent
        /// or rebuild the flat list.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this._nodes.CollectionChanged -= _nodes_CollectionChanged;
            foreach (var node in Nodes.Values)
            {
                node.Dispose();
            }
            this.Nodes.Clear();

            foreach (var node in this._nodesList)
            {
                node.Dispose();
            }
            this._nodesList.Clear();
        }

        private void InitNode()
        {
            _nodes = new VizObservableDictionary<string, VizTypeBase>();
            _nodes.CollectionChanged += _nodes_CollectionChanged;
        }        

        /// <summary>
        /// New children get this node as Parent. A removed child loses its Parent only if it still
        /// points here, so a child already attached elsewhere keeps its new parent.
        /// </summary>
        private void _nodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var pair in e.NewItems.Cast<KeyValuePair<string,VizTypeBase>>())
                {
                    var newChild = pair.Value;
                    newChild.Parent = this;

                    this.FireAddedChild(new NotifyCollectionChangedEventArgs(e.Action, newChild, e.NewStartingIndex));
                }
            }
            if (e.OldItems != null)
            {
                foreach (var pair in e.OldItems.Cast<KeyValuePair<string, VizTypeBase>>())
                {
                    var oldChild = pair.Value;
                    if (oldChild.Parent == this)
                    {
                        oldChild.Parent = null;
                    }
                    var t = oldChild as VizType;
                    if (t != null)
                    {
                        // The reference to the unit category is cleared of the removed children.
                        t.UnitCategory = null;
                    }
                }
            }

            // Add only appends. Remove, Replace, Move and Reset rebuild the list in dictionary
            // order, which throws away any order that Sort applied.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Add the new elements to the flat list.
                foreach (var item in e.NewItems.OfType<KeyValuePair<string, VizTypeBase>>())
                {
                    _nodesList.Add(item.Value);
                }
            }
            else
            {
                _nodesList.Clear();
                foreach (var item in _nodes.Values)
                {
                    _nodesList.Add(item);
                }
            }
        }

        private void FireAddedChild(NotifyCollectionChangedEventArgs args)
        {
            if (AddedChild != null)
            {
                AddedChild(this, args);
            }
        }

        public Icon Icon { get; set; }

        public VizObservableDictionary<string, VizTypeBase> Nodes { get { return _nodes; } }
        /// <summary>
        /// Indexes the flat list, so after Sort the position can differ from the order of
        /// Nodes.Values.
        /// </summary>
        public VizTypeBase this[int i] { get { return _nodesList[i]; } }
        public int CildrenCount { get { return _nodesList.Count; } }

        /// <summary>
        /// Joins the parent's path, this ID and a trailing backslash. For example, a parent path
        /// "Doc\" and ID "Pump" give "Doc\Pump\".
        /// </summary>
        public override string PathnameFromDoc
        {
            get
            {
                if (Parent != null)
                {
                    return (Parent.PathnameFromDoc + ID + @"\");
                }
                return ID + @"\";
            }
        }        

        /// <summary>
        /// Splits off only the first segment and recurses on the rest. "Dynamic node\Height" looks
        /// up child "Dynamic node" and asks it for "Height". Null or empty input returns null.
        /// </summary>
        public override VizTypeBase GetVizTypeByPathname(string name)
        {
            if (!String.IsNullOrEmpty(name))
            {
                var tmp = name.Split(new[] { "\\" }, 2, StringSplitOptions.RemoveEmptyEntries);

                // Only a VizDocument retries a missing first segment. Any other node returns null.
                if (!Nodes.ContainsKey(tmp[0]))
                {
                    // Document may contain nodes whose ids are of form [KULICOMPNAME1], [KULICOMPNAME2] .. [KULICOMPNAMEN]
                    // Also they may contain node called [KULICOMPNAME] .. which takes the 'base' parameters 
                    if (this is VizDocument)
                    {
                        // A null result means neither rewrite applied, so the lookup fails instead
                        // of recursing again.
                        string adjustedPathName = AdjustPathNameForGroups(name);
                        if (string.IsNullOrEmpty(adjustedPathName))
                        {                            
                            return null;
                        }
                        return GetVizTypeByPathname(adjustedPathName);
                    }
                    return null;
                }
                // A single segment resolves to the child itself.
                if (tmp.Length < 2)
                {
                    return Nodes[tmp[0]];
                }
                return Nodes[tmp[0]].GetVizTypeByPathname(tmp[1]);
            }
            return null;
        }

        /// <summary>
        /// Handles two rewrites. If the second segment is the first followed by an integer, the
        /// first is dropped: "A\A2\x" becomes "A2\x". Otherwise the digits are stripped from the
        /// first segment, and if a child has that name it is prefixed: "A2\x" becomes "A\A2\x" when
        /// "A" exists.
        /// </summary>
        protected virtual string AdjustPathNameForGroups(string pathName)
        {
            if (string.IsNullOrEmpty(pathName))
            {
                return null;
            }
            var tmp = pathName.Split(new[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
            if (tmp.Length >= 2 && IsGroup(tmp[0], tmp[1]))
            {
                return pathName.Substring(tmp[0].Length + 1);
            }
            if (tmp.Length >= 1)
            {
                string fullName = tmp[0];
                string subsystemName = Regex.Replace(fullName, @"[0-9]", "");
                if (this.Nodes.ContainsKey(subsystemName))
                {
                    return subsystemName + @"\" + pathName;
                }
            }
            return null;
        }

        /// <summary>
        /// True when component is group followed by integer text. "A7" matches "A" but "A" alone
        /// does not, because the remainder is empty. int.TryParse also accepts a sign, so "A-3"
        /// matches.
        /// </summary>
        private bool IsGroup(string group, string component)
        {
            int x;
            return component.StartsWith(group) && int.TryParse(component.Substring(group.Length), out x);
        }

        /// <summary>
        /// Adds the node to the end of collection of nodes.
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="element">element</param>
        public virtual void AddNode(string id, VizTypeBase element)
        {
            // Index equals Count, so InsertNode takes its Add branch.
            this.InsertNode(Nodes.Count, id, element);
        }

        /// <summary>
        /// Adds the node to the end of collection of nodes.
        /// </summary>
        public void AddNode(VizTypeBase element)
        {
            this.AddNode(element.ID, element);
            
        }

        /// <summary>
        ///  Inserts a node into a specific index within the collection of nodes
        /// </summary>
        ///  <param name="id"> id </param>
        ///  <param name="index"> index </param>
        /// <param name="element"> VizTypeBase </param>
        public void InsertNode(int index, string id, VizTypeBase element)
        {
            // The element must be detached first. Refresh clears Parent and GroupComponents calls
            // RemoveFromTree before reinserting for this reason. Parent itself is set later by the
            // change handler.
            if (element.Parent != null)
            {
                throw new InvalidOperationException("The inserted element is already associated with another parent");
            }

            // Name is re-resolved when it is empty or when the element is being renamed to a
            // different id.
            if (String.IsNullOrEmpty(element.Name) || element.ID != id)
            {
                element.Name = PublicResources.ResolveID(id);
            }

            element.ID = id;
            if (index == this.Nodes.Count)
            {
                this.Nodes.Add(element.ID, element);
            }
            else
            {
                this.Nodes.Insert(index, element.ID, element);
            }
        }

        /// <summary>
        ///  Inserts a node into a specific index within the collection of nodes
        /// </summary>
        ///  <param name="index"> index </param>
        /// <param name="element"> VizTypeBase element</param>
        /// <exception cref="InvalidOperationException"> The inserted element is already associated with another parent  </exception>
        /// <returns> void</returns>
        public void InsertNode(int index, VizTypeBase element)
        {
            this.InsertNode(index, element.ID, element);
        }

        /// <summary>
        /// Merges source into this tree. A child with the same ID and a matching type is refreshed
        /// recursively, and a mismatch throws. A child missing here is moved in by reference, at
        /// the index it held in source. A source of a different runtime type also throws.
        /// </summary>
        public override void Refresh(VizTypeBase source)
        {
            if (source.GetType() == this.GetType())
            {
                var newnode = source as VizTypeNode;
                foreach (var child in newnode.Nodes.Values)
                {
                    if (this.Nodes.ContainsKey(child.ID))
                    {
                        if (this.Nodes[child.ID].Matches(child))
                        {
                            // child.Parent is the source component here. When the comments differ,
                            // the child is refreshed and RefreshedComment is then called.
                            if((this is VizTypeComponent) && !((VizTypeComponent)this).ComponentCommentMatches(child.Parent as VizTypeComponent))
                            {
                                this.Nodes[child.ID].Refresh(child);
                                var comp = this as VizTypeComponent;
                                if (comp != null)
                                {
                                    comp.RefreshedComment();
                                }
                            }
                            else
                            {
                                this.Nodes[child.ID].Refresh(child);
                            }
                        }
                        else
                        {
                            // Throw an exception if the new child type differs from the original one.
                            throw new InvalidOperationException();
                        }
                    }
                    else
                    {
                        // Detaches the source's child so that InsertNode's parent check does not
                        // throw.
                        child.Parent = null;
                        int index = newnode.Nodes.IndexOfKey(child.ID);
                        this.InsertNode(index, child);
                    }
                }                
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Collects nodes of this tree that have no matching counterpart in source. If this node
        /// does not match, its whole subtree is added. Otherwise each missing or mismatched child
        /// adds its subtree and matching children recurse. A null list is replaced by a new one.
        /// </summary>
        internal override List<VizTypeBase> CompareAndGetExcessive(VizTypeBase source, List<VizTypeBase> list)
        {
            if (list == null)
            {
                list = new List<VizTypeBase>();
            }
            if (!this.Matches(source))
            {
                list = this.GetAllRecursively(list);
            }
            else
            {
                var s = source as VizTypeNode;
                foreach (var node in Nodes.Values)
                {
                    if (s.Nodes.ContainsKey(node.ID) && s.Nodes[node.ID].Matches(node))
                    {
                        list = node.CompareAndGetExcessive(s.Nodes[node.ID], list);
                    }
                    else
                    {
                        list = node.GetAllRecursively(list);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Gets all elements in specified node recursively.
        /// </summary>
        /// <param name="list">List, passed to method.
        /// If Null, new list will be created by method.</param>
        /// <returns>List containing all VizTypeBase items within specified node.</returns>
        public override List<VizTypeBase> GetAllRecursively(List<VizTypeBase> list)
        {
            if (list == null)
            {
                list = new List<VizTypeBase>();
            }
            // Pre-order: the node comes before its descendants. Child results are not reassigned
            // because every call appends to the same list.
            list.Add(this);
            foreach (var node in this.Nodes.Values)
            {
                node.GetAllRecursively(list);
            }
            return (list);
        }


        /// <summary>
        /// Removing through Nodes raises the change event, which clears Parent and rebuilds the
        /// flat list.
        /// </summary>
        protected override void RemoveChild(VizTypeBase element)
        {
            this.Nodes.Remove(element.ID);
        }




        /// <summary>
        /// Component children are grouped by the name ResolveIdForPrefix gives for their ID, and
        /// components with no such name stay ungrouped. Child nodes that are not components are
        /// grouped first, recursively. Only groups with three or more members are moved under a new
        /// VizTypeGroup.
        /// </summary>
        public virtual void GroupComponents()
        {
            var groups = new Dictionary<string, List<VizTypeComponent>>();
            foreach (var child in Nodes.Values)
            {
                VizTypeNode childAsNode = child as VizTypeNode;
                if (child is VizTypeComponent)
                {
                    string name = PublicResources.ResolveIdForPrefix(child.ID);
                    if (!string.IsNullOrEmpty(name))
                    {
                        if (!groups.ContainsKey(name))
                        {
                            groups[name] = new List<VizTypeComponent>();
                        }
                        groups[name].Add(child as VizTypeComponent);
                    }
                }
                else if (childAsNode != null)
                {
                    childAsNode.GroupComponents();
                }
            }
            foreach (var group in
                from item in groups 
                where item.Value.Count >= 3
                select item)
            {
                var newGrp = new VizTypeGroup(group.Key);
                // The index is taken before the members are removed, so the group lands where its
                // first member was.
                int index = this.Nodes.IndexOfKey(group.Value[0].ID);
                this.InsertNode(index, newGrp);
                foreach (var component in group.Value)
                {
                    // Detaching is required, otherwise AddNode's InsertNode would throw because
                    // Parent is still set.
                    component.RemoveFromTree();
                    newGrp.AddNode(component);
                }
                newGrp.Sort();
            }
        }

        /// <returns> true if the specified node was ungrouped </returns>
        public virtual bool UngroupComponents()
        {            
            // Ungroups nothing at this level itself. It recurses and restarts the scan from the
            // first child whenever a child reports a change, then stops after a full pass with no
            // change. Returns whether any pass changed something.
            bool r = true;
            bool result = false;
            while (r)
            {
                r = false;
                foreach (var node in this.Nodes.Values)
                {
                    if (node is VizTypeNode)
                    {
                        r = ((VizTypeNode)node).UngroupComponents();
                        result |= r;
                        if (r)
                        {                            
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <returns> true if the specified node was ungrouped </returns>
        public virtual bool RemoveSubsystems(List<VizTypeSubsystem.SubSystemInfo> subsystems)
        {            
            // Same restart-on-change loop as UngroupComponents, passing the subsystem list down to
            // every node child.
            bool r = true;
            bool result = false;
            while (r)
            {
                r = false;
                foreach (var node in this.Nodes.Values)
                {
                    if (node is VizTypeNode)
                    {
                        r = ((VizTypeNode)node).RemoveSubsystems(subsystems);
                        result |= r;
                        if (r)
                        {                            
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The node is notified first, then each child recursively.
        /// </summary>
        public override void OnPropertyChangedRecursive(string propertyName)
        {
            base.OnPropertyChangedRecursive(propertyName);
            if (Nodes != null)
            {
                foreach (VizTypeBase element in this.Nodes.Values)
                {
                    element.OnPropertyChangedRecursive(propertyName);
                }
            }
        }

        /// <summary>
        /// Forwards only to children. The base implementation is not called for this node.
        /// </summary>
        public override void PropagateChanges(bool p)
        {
            if (Nodes != null)
            {
                foreach (VizTypeBase element in this.Nodes.Values)
                {
                    element.PropagateChanges(p);
                }
            }
        }

        /// <summary>
        /// Only descendants are asked, so a node with no children returns false.
        /// </summary>
        public override bool HasElementsOfType<T>()
        {
            if (Nodes != null)
            {
                foreach (var element in this.Nodes.Values)
                {
                    if (element.HasElementsOfType<T>())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Node children recurse and VizTypeSingle leaves assign their unit category. Any other
        /// kind of child is skipped.
        /// </summary>
        public void AssignUnitCategoryToLeaves()
        {
            foreach (VizTypeBase element in this.Nodes.Values)
            {
                if (element is VizTypeNode)
                {
                     ((VizTypeNode)element).AssignUnitCategoryToLeaves();
                }
                else if (element is VizTypeSingle)
                {
                    ((VizTypeSingle)element).AssignUnitCategory();
                }
            }
        }

        /// <summary>
        /// Hides the base GetEnumerator. Both enumerators walk depth-first, pre-order.
        /// </summary>
        public new IEnumerator<VizTypeBase> GetEnumerator()
        {
            return GetDepthFirstEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetDepthFirstEnumerator();
        }

        /// <summary>
        /// Yields this node, then each child's full subtree in Nodes order, not flat-list order.
        /// </summary>
        public override IEnumerator<VizTypeBase> GetDepthFirstEnumerator()
        {
            yield return this;
            foreach (var child in Nodes.Values)
            {
                var kidEnumerator = child.GetDepthFirstEnumerator();
                while (kidEnumerator.MoveNext())
                {
                    yield return kidEnumerator.Current;
                }
            }
        }

        public void Sort(VizTypeComparer comparer)
        {
            // Only the flat list is reordered, recursively through node children. Nodes keeps its
            // order. List.Sort is not stable, so equal items may swap.
            _nodesList.Sort(comparer.Invoke);
            foreach (var node in this._nodesList.OfType<VizTypeNode>())
            {
                node.Sort(comparer);
            }
        }

        public override bool IsPart()
        {
            return false;
        }

        /// <summary>
        /// Sorts the VizTypeNode elements of this node collection.
        /// </summary>
        public void Sort()
        {
            Func<VizTypeBase,VizTypeBase,int> comp = (item1, item2) => VizTypeBase.CompareVizTypesForSorting(item1, item2);
            this.Sort(new VizTypeComparer(comp));
        }

        /// <summary>
        /// Gets a TVizType or else adds a new one.
        /// </summary>
        public TVizType GetOrCreateChildById<TVizType>(string id) where TVizType : VizTypeBase, new()
        {
            // If a child with this id exists but is of another type, the as-cast below returns
            // null instead of creating a new child.
            if(!Nodes.ContainsKey(id))
            {
                var child = new TVizType();
                AddNode(id, child);
            }

            return Nodes[id] as TVizType;
        }
    }
}
