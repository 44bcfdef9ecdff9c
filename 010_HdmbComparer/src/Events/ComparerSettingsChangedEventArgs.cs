/*
 * Payload holding the changed comparer settings, which may be null.
 */
using HdmbComparer.Configuration;

namespace HdmbComparer.Events
{
	public class ComparerSettingsChangedEventArgs
	{
		public HdmbComparerSettings? ComparerSettings { get; set; }
	}
}
