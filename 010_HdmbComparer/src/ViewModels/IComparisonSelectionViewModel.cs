using Dordanor.Translation;
using System.Windows.Input;

namespace HdmbComparer.ViewModels
{
    /// <summary>
    /// Use this interface to interact with the comparison selection.
    /// </summary>
    public interface IComparisonSelectionViewModel
    {
        /// <summary>
        /// Opens a file dialog; the parameter names the file being chosen.
        /// </summary>
        ICommand BrowseHdmbFileCommand { get; }

        ICommand RunComparison { get; }

        /// <summary>
        /// Holds the reference and comparative file paths for the run.
        /// </summary>
        IDataSourcesProvider DataSources { get; }

        ILocalizedResourceProvider ResourceProvider { get; }
    }
}
