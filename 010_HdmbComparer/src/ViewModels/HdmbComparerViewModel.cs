/*
 * Gathers what the main window binds to: the about, settings and embedded-settings commands, the
 * file paths, the progress and update view models, and the translator, all resolved from the Unity
 * container.
 */
using Dordanor.Translation;
using HdmbComparer.Commands;
using System;
using System.Windows.Input;
using Unity;

namespace HdmbComparer.ViewModels
{
    public sealed class HdmbComparerViewModel : IDisposable, IHdmbComparerViewModel
    {
        public HdmbComparerViewModel(IUnityContainer unityContainer)
        {
            OpenAboutDialogCommand = unityContainer.Resolve<OpenAboutDialogCommand>();
            // The settings command property is filled with an OpenAccuracySettingsDialogCommand.
            OpenHdmbComparerSettingsCommand = unityContainer.Resolve<OpenAccuracySettingsDialogCommand>();
            LoadEmbeddedComparerSettingsCommand = unityContainer.Resolve<LoadEmbeddedComparerSettingsCommand>();

            DataSources = unityContainer.Resolve<IDataSourcesProvider>();
            Progress = unityContainer.Resolve<IProgressViewModel>();
            Update = unityContainer.Resolve<IHdmbComparerUpdateViewModel>();

            ResourceProvider = unityContainer.Resolve<ILocalizedResourceProvider>();
        }

        public ICommand OpenAboutDialogCommand { get; }

        public ICommand OpenHdmbComparerSettingsCommand { get; }

        public ICommand LoadEmbeddedComparerSettingsCommand { get; }

        public IDataSourcesProvider DataSources { get; }

        public IProgressViewModel Progress { get; }

        public IHdmbComparerUpdateViewModel Update { get; }

        public ILocalizedResourceProvider ResourceProvider { get; }

        public void Dispose()
        {
            // Disposes DataSources and Progress; each is skipped unless its instance implements
            // IDisposable.
            DisposeObject(DataSources);
            DisposeObject(Progress);
        }

        private void DisposeObject(object toDispose)
        {
            // A null argument fails the pattern match, so nothing is called for it.
            if (toDispose is IDisposable dispo)
            {
                dispo.Dispose();
            }
        }
    }
}
