/*
 * Holds one node's outgoing links as two parallel lists: component ids, and the node each id leads
 * to. AddComponent keeps the two lists index-aligned. Each BindingList is exposed twice, as a
 * typed IList and as an IBindingList for binding, and both return the same instance. Bound views
 * therefore see changes made through either property. The setters replace a whole list with one
 * Reset notification rather than one event per item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Visualizer.Tools;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class AirNetNode
    {
        private BindingList<string> _NextComponents = new BindingList<string>();
        private BindingList<int> _NextNodes = new BindingList<int>();
        /// <summary>
        /// The -1 initializer is always overwritten by the only constructor, which assigns
        /// nodeNumber.
        /// </summary>
        public readonly int NodeNumber = -1;
        public AirNetNode(int nodeNumber)
        {
            NodeNumber = nodeNumber;
        }

        /// <summary>
        /// Next components number in AirNet
        /// </summary>
        public IList<string> NextComponents
        {
            get
            {
                return _NextComponents;
            }
            set
            {
                // SequenceEqual throws ArgumentNullException for a null value. An equal sequence
                // leaves the list untouched and raises no event.
                bool members = _NextComponents.SequenceEqual(value);
                if (!members)
                {
                    // Item events are muted while SetFrom runs. The earlier flag is restored
                    // before ResetBindings, so bound views get one Reset, or none if events were
                    // already off.
                    var raiseEvents = _NextComponents.RaiseListChangedEvents;
                    _NextComponents.RaiseListChangedEvents = false;
                    _NextComponents.SetFrom(value);
                    _NextComponents.RaiseListChangedEvents = raiseEvents;
                    _NextComponents.ResetBindings();
                }
            }
        }

        /// <summary>
        /// Next components number in AirNet
        /// </summary>
        public IBindingList NextComponentsNotify
        {
            get
            {
                return _NextComponents;
            }
        }

        /// <summary>
        /// Next nodes number in AirNet
        /// </summary>
        public IList<int> NextNodes
        {
            get
            {
                return _NextNodes;
            }
            set
            {
                bool members = _NextNodes.SequenceEqual(value);
                if (!members)
                {
                    var raiseEvents = _NextNodes.RaiseListChangedEvents;
                    _NextNodes.RaiseListChangedEvents = false;
                    _NextNodes.SetFrom(value);
                    _NextNodes.RaiseListChangedEvents = raiseEvents;
                    _NextNodes.ResetBindings();
                }
            }
        }

        public IBindingList NextNodesNotify
        {
            get
            {
                return _NextNodes;
            }
        }

        /// <summary>
        /// Each new id is appended to both lists at the same index. Example: after
        /// AddComponent("c1", 4), calling AddComponent("c1", 4) again does nothing, and
        /// AddComponent("c1", 5) throws.
        /// </summary>
        internal void AddComponent(string nextComponentId, int nextNode)
        {
            if (!NextComponents.Contains(nextComponentId))
            {
                NextComponents.Add(nextComponentId);
                NextNodes.Add(nextNode);
            }
            else
            {
                // A known id must already lead to nextNode, otherwise the link conflicts and an
                // ArgumentException is thrown.
                if (NextNodes[NextComponents.IndexOf(nextComponentId)] != nextNode)
                {
                    throw new ArgumentException();
                }
            }
        }
    }
}
