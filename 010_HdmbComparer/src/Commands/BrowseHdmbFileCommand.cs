/*
 * Lets the user pick an .hdmb file with an injected open-file dialog and publishes the chosen path
 * through the Prism event aggregator. The command parameter serves twice: as the configuration key
 * for the last-used folder and as the event's Target, so subscribers can tell which selection was
 * made.
 */
using Dordanor.Fmu.Common.UiServices;
using HdmbComparer.Events;
using HdmbComparer.Util;
using Prism.Events;
using System;
using System.IO;
using System.Windows.Input;
using Unity;

namespace HdmbComparer.Commands
{
    public class BrowseHdmbFileCommand : ICommand
    {
        private const string FileFilter = "Hdmb Files(*.hdmb;) | *.hdmb;";

        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        [Dependency]
        public IOpenFileDialogService OpenFileDialogService { get; set; }

        [Dependency]
        public IConfigurationService ConfigurationService { get; set; }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            OpenFileDialogService.Filter = FileFilter;
            OpenFileDialogService.InitialDirectory = ConfigurationService.GetConfigurationValue(parameter as string);

            var result = OpenFileDialogService.ShowDialog();
            // ShowDialog returns a nullable bool, and only true counts, so a cancelled or closed
            // dialog saves and publishes nothing.
            if (result == true)
            {
                // Storing the folder under the same key makes the next browse with this parameter
                // open in that folder.
                ConfigurationService.SetConfigurationValue(parameter as string, Path.GetDirectoryName(OpenFileDialogService.FileName));
                EventAggregator.GetEvent<FileOrFolderSelectionCompleted>().Publish(
                    new FileOrFolderSelectionCompletedEventArgs()
                    {
                        FileOrFolderName = OpenFileDialogService.FileName,
                        Target = parameter
                    });
            }
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }
    }
}
