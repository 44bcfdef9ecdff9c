/*
 * Prism event with no payload, published after an update finishes uncancelled and without error.
 */
using Prism.Events;

namespace HdmbComparer.Events
{
	public class UpdateSuccessfullyCompleted : PubSubEvent
	{
	}
}
