/*
 * A WPF command with an injected workbook reader that passes a string parameter to
 * ReadWorkbookAsync as the file name. It can always execute, and any non-string parameter does
 * nothing.
 */
using System;
using System.Windows.Input;
using Dordanor.VellelioLab.Io.Excel.Data;
using Unity;

namespace Dordanor.VellelioLab.Io.Excel.Commands
{
    public class LoadExcelDataCommand : ICommand
    {
        #region Properties

        [Dependency]
        public IExcelWorkbookReader ExcelWorkbookReader { get; set; }

        #endregion Properties

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Handlers are thrown away because CanExecute never changes.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public void Execute(object parameter)
        {
            if (parameter is string filename)
            {
                ExcelWorkbookReader.ReadWorkbookAsync(filename);
            }
        }
    }
}
