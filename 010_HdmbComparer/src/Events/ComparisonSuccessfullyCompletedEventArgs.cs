/*
 * Payload holding the report entries produced by a successful comparison.
 */
using System.Collections.Generic;
using DORDANOR.VELLELIO.Lab.DataTypes;

namespace HdmbComparer.Events
{
	public class ComparisonSuccessfullyCompletedEventArgs
	{
		public IList<ReportEntry> ComparisonReport { get; set; }
	}
}
