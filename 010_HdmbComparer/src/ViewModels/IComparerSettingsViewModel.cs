/*
 * Backs the comparer settings view with an editable list of per-category accuracy settings,
 * commands to load embedded settings, restore the default configuration and save the settings, and
 * localized texts.
 */
using Dordanor.Translation;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace HdmbComparer.ViewModels
{
    public interface IComparerSettingsViewModel
    {
        ObservableCollection<IAccuracySettingViewModel> ComparerAccuracySettings { get; set; }

        ICommand LoadEmbeddedComparerSettingsCommand { get; }

        ICommand RestoreDefaultConfigurationCommand { get; }

        ICommand SaveComparerSettingsCommand { get; }

        ILocalizedResourceProvider ResourceProvider { get; }
    }
}
