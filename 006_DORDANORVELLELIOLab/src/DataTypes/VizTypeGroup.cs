/*
 * Defines a user-created grouping node tagged with GroupTag. Ungrouping moves its children back
 * into the parent at the group's own position, keeping their order, and then removes the group
 * from the tree.
 */
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// A user defined data node that works like a component.
    /// </summary>
    public class VizTypeGroup : VizTypeNode
    {
        public VizTypeGroup(string id)
            : base(id)
        {
            RegisterTag(GroupTag);
        }

        public override bool UngroupComponents()
        {
            // This requires the parent to be a VizTypeNode; the group's index in the parent is
            // where the first child gets inserted.
            int baseIndex = (Parent as VizTypeNode).Nodes.IndexOfKey(ID);
            while (Nodes.Values.Count > 0)
            {
                VizTypeBase node = Nodes.Values.ElementAt(0);
                node.RemoveFromTree();
                (Parent as VizTypeNode).InsertNode(baseIndex, node);
                // Each insert pushes the group one slot further down. For a group at index 3 with
                // children A and B, A lands at 3 and B at 4, the group moves to 5, and the group
                // is then removed.
                ++baseIndex;
            }
            RemoveFromTree();
            return true;
        }

        public override void GroupComponents()
        {
            //no operation
        }
    }
}
