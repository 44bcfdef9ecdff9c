/*
 * Holds the reference and comparative file paths and fills them from
 * FileOrFolderSelectionCompleted events. Each event names its destination property by string, and
 * the handler sets that property through reflection, so the normal setter and its change
 * notification run. Dispose removes the subscription.
 */
using HdmbComparer.Events;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Unity;

namespace HdmbComparer.ViewModels
{
    public class DataSourcesProvider : IDisposable, INotifyPropertyChanged, IDataSourcesProvider
    {
        private readonly IEventAggregator _eventAggregator;
        private string _referenceFilePath;
        private string _comparativeFilePath;

        public DataSourcesProvider(IUnityContainer unityContainer)
        {
            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
            _eventAggregator.GetEvent<FileOrFolderSelectionCompleted>().Subscribe(OnFileOrFolderSelectionCompleted);
        }

        internal void OnFileOrFolderSelectionCompleted(FileOrFolderSelectionCompletedEventArgs args)
        {
            // Target must be the exact name of a public property, e.g. "ComparativeFilePath".
            // GetProperty returns null for unknown names, and the ?. then ignores the event;
            // non-string targets are ignored too.
            if (args.Target is string targetName)
            {
                GetType().GetProperty(targetName)?.SetValue(this, args.FileOrFolderName);
            }
        }

        public string ReferenceFilePath
        {
            get => _referenceFilePath;
            set
            {
                // An unchanged value raises no notification, so re-selecting the same file leaves
                // bindings untouched.
                if (value == _referenceFilePath)
                {
                    return;
                }

                _referenceFilePath = value;
                OnPropertyChanged("ReferenceFilePath");
            }
        }

        public string ComparativeFilePath
        {
            get => _comparativeFilePath;
            set
            {
                if (value == _comparativeFilePath)
                {
                    return;
                }

                _comparativeFilePath = value;
                OnPropertyChanged("ComparativeFilePath");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public void Dispose() =>
            _eventAggregator.GetEvent<FileOrFolderSelectionCompleted>().Unsubscribe(OnFileOrFolderSelectionCompleted);
    }
}
