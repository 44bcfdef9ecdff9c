/*
 * Prism event announcing a background operation's start and whether it can be cancelled.
 */
using Prism.Events;

namespace HdmbComparer.Events
{
	public class AsyncOperationStarted : PubSubEvent<AsyncOperationStartedEventArgs>
	{
	}
}
