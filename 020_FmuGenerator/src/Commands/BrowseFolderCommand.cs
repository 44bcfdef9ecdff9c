/*
 * Lets the user pick a folder through an injected folder-browser service. It reports the choice on
 * the same FileOrFolderSelectionCompleted event that file browsing uses, so one subscriber handles
 * both.
 */
using System;
using System.Windows.Input;
using Dordanor.Fmu.Common.UiServices;
using FmuGenerator.Events;
using Prism.Events;
using Unity;

namespace FmuGenerator.Commands
{
    public class BrowseFolderCommand : ICommand
    {
        /// <summary>
        /// Set by Unity property injection, so resolve the command through the container before
        /// executing it.
        /// </summary>
        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        [Dependency]
        public IFolderBrowserDialogService FolderBrowserDialogService { get; set; }

        #region ICommand Members

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            var result = FolderBrowserDialogService.ShowDialog();
            // Only DialogResult.OK publishes. The selected path goes out with the command
            // parameter as Target, which lets subscribers route it.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                EventAggregator.GetEvent<FileOrFolderSelectionCompleted>()
                    .Publish(new FileOrFolderSelectionCompletedEventArgs
                    {
                        FileOrFolderName = FolderBrowserDialogService.SelectedPath,
                        Target = parameter
                    });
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
