/*
 * Prism event announcing new comparer settings to subscribers.
 */
using Prism.Events;

namespace HdmbComparer.Events
{
	public class ComparerSettingsChanged : PubSubEvent<ComparerSettingsChangedEventArgs>
	{
	}
}
