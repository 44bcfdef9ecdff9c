/*
 * Payload holding the time value of the selected chart element.
 */
namespace HdmbComparer.Events
{
	public class SelectedChartElementChangedEventArgs
	{
		public double Time { get; set; }
	}
}
