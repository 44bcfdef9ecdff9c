/*
 * Prism event carrying the time of the newly selected chart element.
 */
using Prism.Events;

namespace HdmbComparer.Events
{
	public class SelectedChartElementChanged : PubSubEvent<SelectedChartElementChangedEventArgs>
	{
	}
}
