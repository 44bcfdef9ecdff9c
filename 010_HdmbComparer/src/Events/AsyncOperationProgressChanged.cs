/*
 * Prism event carrying a background operation's progress percentage and state.
 */
using System.ComponentModel;
using Prism.Events;

namespace HdmbComparer.Events
{
	public class AsyncOperationProgressChanged : PubSubEvent<ProgressChangedEventArgs>
	{
	}
}
