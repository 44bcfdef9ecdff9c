/*
 * Collects comparison findings, each added with a reason plus reference and target values, and
 * exposes them as entries, summary lines and an emptiness check.
 */
using System.Collections.Generic;
using DORDANOR.VELLELIO.Lab.DataTypes.DataTypes;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public interface IHdmbReportingStrategy
    {
        IList<ReportEntry> GetReport();

        IList<string> GetSummary();

        void AddReportEntry(ReportingReason reason, VizTypeSingle reference, VizTypeSingle target, ComparisonCondition comparisonCondition);

        bool HasEntries();
    }
}
