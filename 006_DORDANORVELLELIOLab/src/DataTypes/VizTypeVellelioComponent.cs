using System;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Represents the Vis administration 'Component'
    /// 
    /// Base class for all VELLELIO components in the admin viz system
    /// </summary>
    public abstract class VizTypeVellelioComponent : VizTypeComponent
    {
        public VizTypeVellelioComponent(string typeId, string componentId)
            : base(typeId, componentId)
        {
        }

        /// <summary>
        /// Static and dynamic leaf values are tagged to be shown as values; nested nodes are
        /// skipped.
        /// </summary>
        public override void SetComponentTags()
        {
            VizTypeNode statics = GetVizTypeByPathname(StaticNodeName) as VizTypeNode;
            if (statics != null)
            {
                foreach (VizTypeBase child in statics.Nodes.Values.Where(el => !(el is VizTypeNode)))
                {
                    child.RegisterTag(DisplayAsValueTag);
                }
            }
            VizTypeNode dynamics = GetVizTypeByPathname(DynamicNodeName) as VizTypeNode;
            if (dynamics != null)
            {
                foreach (VizTypeBase child in dynamics.Nodes.Values.Where(el => !(el is VizTypeNode)))
                {
                    child.RegisterTag(DisplayAsValueTag);
                }
            }
            base.SetComponentTags();
        }

        /// <summary>
        /// Event to tell all parties involved that data has been
        /// refreshed for Vellelio component
        /// </summary>
        public event RefreshedEventHandler Refreshed;

        protected void OnRefreshed()
        {
            // The handler is tested for null before raising, so the event does nothing when nobody
            // has subscribed.
            if (Refreshed != null)
                Refreshed(this, new EventArgs());
        }

        public abstract string DataNodeShortName { get; }

        /// <summary>
        /// represents long name: dynamic node name followed by the short name
        /// </summary>
        public string DataNodeLongName
        {
            // For example, the dynamic node name followed by "RadiatorParts" for coolers.
            get { return DynamicNodeName + DataNodeShortName; }
        }

        /// <summary>
        /// Indicates series count for all type charts
        /// </summary>
        public abstract int IterationsCount { get; }


    }
}
