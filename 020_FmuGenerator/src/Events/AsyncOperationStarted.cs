/*
 * Prism event announcing a background operation started, with its cancel ability.
 */
using Prism.Events;

namespace FmuGenerator.Events
{
    public class AsyncOperationStarted : PubSubEvent<AsyncOperationStartedEventArgs> { }
}
