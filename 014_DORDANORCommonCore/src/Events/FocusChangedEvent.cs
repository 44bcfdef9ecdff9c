/*
 * Payload-free Prism event for signalling a change of focus.
 */
using Prism.Events;

namespace DORDANOR.Common.Core.Events
{
    public class FocusChangedEvent : PubSubEvent
    {
    }
}
