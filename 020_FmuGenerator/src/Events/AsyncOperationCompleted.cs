/*
 * Prism event raised when a background operation finishes, cancelled or failed.
 */
using Prism.Events;

namespace FmuGenerator.Events
{
    public class AsyncOperationCompleted : PubSubEvent<AsyncOperationCompletedEventArgs> { }
}
