/*
 * Subsystem node, tagged Subsystem at construction, that can dissolve itself into its parent.
 */
using System.Collections.Generic;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    using System;

    public class VizTypeSubsystem : VizTypeNode
    {
        public VizTypeSubsystem(string id, string name)
            : base(id)
        {
            RegisterTag(SubsystemTag);
            Name = name;
        }

        /// <summary>
        /// Each child is taken from the front, removed, and handed to the parent's InsertNode with
        /// indices counting up from the subsystem's own index, keeping their order; its new
        /// PathnameFromDoc is recorded, then the subsystem removes itself and adds the record.
        /// Parent must be a VizTypeNode.
        /// </summary>
        public override bool RemoveSubsystems(List<SubSystemInfo> subsystems)
        {
            var subsytemInfo = new SubSystemInfo() { ID = ID, Name = Name };
            var indexInParentNode = (Parent as VizTypeNode).Nodes.IndexOfKey(ID);
            while (Nodes.Values.Count > 0)
            {
                var item = Nodes.Values.ElementAt(0);
                item.RemoveFromTree();
                (Parent as VizTypeNode).InsertNode(indexInParentNode, item);
                subsytemInfo.Nodes.Add(item.PathnameFromDoc);
                indexInParentNode++;
            }
            RemoveFromTree();
            subsystems.Add(subsytemInfo);
            return true;
        }

        public  class SubSystemInfo
        {
            public string ID;
            public string Name;
            public List<String> Nodes = new List<String>();
        }
    }
}
