/*
 * Prism event announcing a finished comparison, carrying its report.
 */
using Prism.Events;

namespace HdmbComparer.Events
{
	public class ComparisonSuccessfullyCompleted : PubSubEvent<ComparisonSuccessfullyCompletedEventArgs>
	{
	}
}
