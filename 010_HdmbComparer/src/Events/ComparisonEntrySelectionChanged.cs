/*
 * Prism event carrying the report entry that was just selected.
 */
using DORDANOR.VELLELIO.Lab.DataTypes;
using HdmbComparer.Comparison;
using Prism.Events;

namespace HdmbComparer.Events
{
	public class ComparisonEntrySelectionChanged : PubSubEvent<ReportEntry>
	{
	}
}
