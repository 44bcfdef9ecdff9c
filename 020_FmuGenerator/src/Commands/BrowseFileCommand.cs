/*
 * Lets the user pick a file through an injected open-file dialog service and announces the choice
 * on the event aggregator. Subclasses fix the filter and starting folder through the constructor.
 * Execute applies them and shows the dialog. On confirmation it publishes
 * FileOrFolderSelectionCompleted with the chosen path and the command parameter as Target, so a
 * subscriber can tell which field asked.
 */
using System;
using System.Windows.Input;
using Dordanor.Fmu.Common.UiServices;
using FmuGenerator.Events;
using Prism.Events;
using Unity;

namespace FmuGenerator.Commands
{
    /// <summary>
    /// A command for browsing a resource file of the file system.
    /// <para/>
    /// This command allows specifying more than one distinct paths for a dependant case.
    /// </summary>
    public abstract class BrowseFileCommand : ICommand
    {
        private readonly string _fileFilter;
        private readonly string _initialDirectory;

        /// <summary>
        /// Unity sets both properties by property injection after construction, so the command must
        /// come from the container before Execute runs.
        /// </summary>
        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        [Dependency]
        public IOpenFileDialogService OpenFileDialogService { get; set; }

        protected BrowseFileCommand(string fileFilter, string initialDirectory)
        {
            _fileFilter = fileFilter;
            _initialDirectory = initialDirectory;
        }

        #region ICommand Members

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // These are applied on every call, before ShowDialog, so the dialog uses this
            // subclass's filter and starting folder.
            OpenFileDialogService.Filter = _fileFilter;
            OpenFileDialogService.InitialDirectory = _initialDirectory;

            var result = OpenFileDialogService.ShowDialog();
            // Only a true result publishes. Any other result publishes nothing.
            if (result == true)
            {
                EventAggregator.GetEvent<FileOrFolderSelectionCompleted>()
                    .Publish(new FileOrFolderSelectionCompletedEventArgs { FileOrFolderName = OpenFileDialogService.FileName, Target = parameter });
            }
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        #endregion
    }
}
