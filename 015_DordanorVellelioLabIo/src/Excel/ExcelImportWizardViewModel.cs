/*
 * Backs the Excel import wizard window. It holds the workbook being shown, a busy flag and the
 * file binding that the user's selections produce, and raises PropertyChanged for each of them. It
 * listens on the event aggregator: import started sets busy, and import completed swaps in the
 * read workbook and clears busy. Range selection completed converts the selections to an
 * ExcelFileBinding and publishes ImportWizardCompleted with that binding and the current workbook
 * as user state. Dispose removes these subscriptions and disposes the workbook.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Dordanor.VellelioLab.Io.Excel.Commands;
using Dordanor.VellelioLab.Io.Excel.Converter;
using Dordanor.VellelioLab.Io.Excel.Data;
using Dordanor.VellelioLab.Io.Excel.Events;
using Prism.Events;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Unity;

namespace Dordanor.VellelioLab.Io.Excel
{
    public class ExcelImportWizardViewModel : INotifyPropertyChanged, IDisposable, IExcelImportWizardViewModel
    {
        private string _importFileName;
        private readonly IEventAggregator _eventAggregator;
        private readonly IExcelFileBindingConverter _fileBindingConverter;
        private Workbook _workbook;
        private bool _isBusy;

        public ExcelImportWizardViewModel(IUnityContainer unityContainer)
        {
            SelectExcelFileCommand = unityContainer.Resolve<SelectExcelFileCommand>();
            LoadExcelDataCommand = unityContainer.Resolve<LoadExcelDataCommand>();
            // An empty workbook is set through the property so the view has something to show
            // before any file is read; it passes through the setter's layout steps as well.
            Workbook = new Workbook();

            _fileBindingConverter = unityContainer.Resolve<IExcelFileBindingConverter>();
            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
            _eventAggregator.GetEvent<ExcelFileImportStarted>().Subscribe(OnExcelFileImportStarted);
            _eventAggregator.GetEvent<ExcelFileImportCompleted>().Subscribe(OnExcelFileImportCompleted);
            _eventAggregator.GetEvent<ExcelRangeSelectionCompleted>().Subscribe(OnExcelRangeSelectionCompleted);
        }

        private void OnExcelRangeSelectionCompleted(UserSelections selections)
        {
            // The workbook sent as UserState is the one ExcelFileLoader stores, which lets the
            // loader skip reading the file again.
            ExcelFileBinding = _fileBindingConverter.Convert(selections);
            _eventAggregator.GetEvent<ImportWizardCompleted>()
                .Publish(
                    new ImportWizardCompletedEventArgs
                    {
                        FileBindings = new List<DORDANOR.VELLELIO.Lab.DataTypes.DataSource.FileBinding>{ExcelFileBinding},
                        UserState = Workbook
                    });
        }

        private void OnExcelFileImportStarted()
        {
            IsBusy = true;
        }

        private void OnExcelFileImportCompleted(ExcelFileImportCompletedEventArgs args)
        {
            // A cancelled import keeps the previous workbook but still ends the busy state.
            if (!args.Cancelled)
            {
                Workbook = args.Workbook;
            }

            IsBusy = false;
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                // Setting the same value raises no change event; the same guard is used by the
                // other properties.
                if (_isBusy == value)
                {
                    return;
                }

                _isBusy = value;
                OnPropertyChanged();
            }
        }
        public string ImportFileName
        {
            get => _importFileName;
            set
            {
                if (_importFileName == value)
                {
                    return;
                }

                _importFileName = value;
                OnPropertyChanged();
            }
        }

        public Workbook Workbook
        {
            get => _workbook;
            set
            {
                if (_workbook == value)
                {
                    return;
                }

                _workbook = value;
                // Layout updates are suspended and undo history is turned off while the columns of
                // every worksheet are auto-fitted, so the fitting is not recorded in the
                // workbook's history.
                _workbook.SuspendLayoutUpdate();
                _workbook.History.IsEnabled = false;
                foreach (Worksheet worksheet in _workbook.Worksheets)
                {
                    // Only the columns of the used cell range are fitted.
                    worksheet.Columns[worksheet.UsedCellRange].AutoFitWidth();
                }
                _workbook.ResumeLayoutUpdate();
                OnPropertyChanged();
            }
        }

        public ExcelFileBinding ExcelFileBinding { get; set; }

        public ICommand LoadExcelDataCommand { get; set; }

        public ICommand SelectExcelFileCommand { get; set; }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Unsubscribes the same three handlers the constructor attached, then disposes the current
        /// workbook.
        /// </summary>
        public void Dispose()
        {
            _eventAggregator.GetEvent<ExcelFileImportStarted>().Unsubscribe(OnExcelFileImportStarted);
            _eventAggregator.GetEvent<ExcelFileImportCompleted>().Unsubscribe(OnExcelFileImportCompleted);
            _eventAggregator.GetEvent<ExcelRangeSelectionCompleted>().Unsubscribe(OnExcelRangeSelectionCompleted);
            _workbook.Dispose();
        }

        #endregion
    }
}
