using Dordanor.Translation;
using DORDANOR.VELLELIO.Lab.DataTypes;
using System.Collections.ObjectModel;

namespace HdmbComparer.ViewModels
{
    /// <summary>
    /// Use this interface to communicate with the comparison.
    /// </summary>
    public interface IComparisonViewModel
    {
        /// <summary>
        /// Results of the last comparison that differ between the two files.
        /// </summary>
        ObservableCollection<ReportEntry> ReportEntries { get; set; }

        /// <summary>
        /// Gets the instance of <see cref="ILocalizedResourceProvider"/>.
        /// </summary>
        ILocalizedResourceProvider ResourceProvider { get; }

        /// <summary>
        /// The entry whose details appear in the table and chart.
        /// </summary>
        ReportEntry SelectedReportEntry { get; set; }
    }
}
