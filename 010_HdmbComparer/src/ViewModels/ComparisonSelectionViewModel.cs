/*
 * Exposes the browse and run-comparison commands, the translator and the selected file paths for
 * the comparison selection view, all resolved from the Unity container.
 */
using Dordanor.Translation;
using HdmbComparer.Commands;
using HdmbComparer.Events;
using System;
using System.Windows.Input;
using Unity;

namespace HdmbComparer.ViewModels
{
    public class ComparisonSelectionViewModel : IDisposable, IComparisonSelectionViewModel
    {
        public ComparisonSelectionViewModel(IUnityContainer unityContainer)
        {
            BrowseHdmbFileCommand = unityContainer.Resolve<BrowseHdmbFileCommand>();
            RunComparison = unityContainer.Resolve<RunComparisonCommand>();
            ResourceProvider = unityContainer.Resolve<ILocalizedResourceProvider>();

            DataSources = unityContainer.Resolve<IDataSourcesProvider>();
        }

        public ICommand BrowseHdmbFileCommand { get; }

        public ICommand RunComparison { get; }

        public IDataSourcesProvider DataSources { get; }

        public ILocalizedResourceProvider ResourceProvider { get; }

        public void Dispose()
        {
            // The provider is disposed only when the resolved instance implements IDisposable; for
            // DataSourcesProvider this removes its FileOrFolderSelectionCompleted handler.
            if (DataSources is IDisposable dispo)
            {
                dispo.Dispose();
            }
        }
    }
}
