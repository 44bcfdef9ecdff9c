/*
 * Prism event carrying the result of an update check.
 */
using Prism.Events;

namespace HdmbComparer.Events
{
	public class CheckForUpdatesCompleted :  PubSubEvent<CheckForUpdatesCompletedEventArgs>
	{
	}
}
