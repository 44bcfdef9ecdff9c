/*
 * Asks the injected dialog service for a file to load, then publishes the outcome as a
 * FileSelectionCompleted event through the injected event aggregator; the wizard window's handler
 * then fills its file box.
 */
using System;
using System.Windows.Input;
using Dordanor.VellelioLab.Io.Excel.Events;
using Dordanor.Multilingual;
using Prism.Events;
using Unity;

namespace Dordanor.VellelioLab.Io.Excel.Commands
{
    public class SelectExcelFileCommand : ICommand
    {
        #region Properties

        [Dependency]
        public IGetFilenameDialog FileDialogService { get; set; }

        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        #endregion Properties

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public void Execute(object parameter)
        {
            var success = FileDialogService.GetFilenameForLoad(out var fileName, Resource.ExcelDataFileFileExt, Resource.ExcelFileExtFilter);
            // Cancelled is the inverse of the dialog's result. The file name is published either
            // way, and the wizard's handler ignores it when Cancelled is true.
            EventAggregator.GetEvent<FileSelectionCompleted>().Publish(new FileSelectionCompletedEventArgs {Cancelled = !success, FileName = fileName});
        }
    }
}
