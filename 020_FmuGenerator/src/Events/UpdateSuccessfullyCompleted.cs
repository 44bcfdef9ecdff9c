/*
 * Payload-less Prism event, published only after an update finished without error.
 */
using Prism.Events;

namespace FmuGenerator.Events
{
    public class UpdateSuccessfullyCompleted : PubSubEvent { }
}
