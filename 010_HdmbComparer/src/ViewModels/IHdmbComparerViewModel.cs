/*
 * Top-level view model contract that combines commands to open the about dialog and the settings
 * and to load embedded settings with the data sources, progress and update view models and
 * localized texts.
 */
using Dordanor.Translation;
using System.Windows.Input;

namespace HdmbComparer.ViewModels
{
    public interface IHdmbComparerViewModel
    {
        ICommand OpenAboutDialogCommand { get; }

        ICommand OpenHdmbComparerSettingsCommand { get; }

        ICommand LoadEmbeddedComparerSettingsCommand { get; }

        IDataSourcesProvider DataSources { get; }

        IProgressViewModel Progress { get; }

        IHdmbComparerUpdateViewModel Update { get; }

        ILocalizedResourceProvider ResourceProvider { get; }
    }
}
