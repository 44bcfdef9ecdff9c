/*
 * Prism event carrying progress updates of a running background operation.
 */
using Prism.Events;

namespace FmuGenerator.Events
{
    public class AsyncOperationProgressChanged : PubSubEvent<AsyncOperationProgressChangedEventArgs> { }
}
