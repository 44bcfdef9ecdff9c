/*
 * Prism event that publishes the newly chosen component label format.
 */
using DORDANOR.Common.Core.Events;
using Prism.Events;

namespace DORDANOR.Common.Core.Events
{
    public class ComponentLabelChangedEvent : PubSubEvent<ComponentLabelFormat>
    {
    }
}
