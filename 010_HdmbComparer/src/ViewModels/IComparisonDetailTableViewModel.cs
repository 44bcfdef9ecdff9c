using Dordanor.Translation;
using HdmbComparer.Comparison;
using System.Collections.ObjectModel;

namespace HdmbComparer.ViewModels
{
    /// <summary>
    /// Use this interface to communicate with the comparison detail table.
    /// </summary>
    public interface IComparisonDetailTableViewModel
    {
        /// <summary>
        /// Rows shown in the comparison detail table.
        /// </summary>
        ObservableCollection<DetailTableDataPoint> DataPoints { get; set; }

        ILocalizedResourceProvider ResourceProvider { get; }

        /// <summary>
        /// Header text for the first column, which holds the time steps.
        /// </summary>
        string FirstColumnName { get; set; }
    }
}
