/*
 * Prism event announcing that a background operation ended, with its completion arguments.
 */
using System.ComponentModel;
using Prism.Events;

namespace HdmbComparer.Events
{
	public class AsyncOperationCompleted : PubSubEvent<AsyncCompletedEventArgs>
	{
	}
}
