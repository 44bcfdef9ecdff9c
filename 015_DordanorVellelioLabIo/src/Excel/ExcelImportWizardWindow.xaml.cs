/*
 * Code-behind for a wizard that takes an Excel file name on page 0, then ranges on spreadsheet
 * pages 1 to 5, and publishes the collected UserSelections. The constructor subscribes to
 * file-selection and import-completion events and maps pages 1 to 5 to their spreadsheets. Moving
 * forward from page 0 stores the file name and runs the view model's load command. Moving forward
 * from a later page records the worksheet and the selection, then paints the selection into the
 * workbook; on an error it shows the message and blocks the move. Finish stores the last page and
 * publishes ExcelRangeSelectionCompleted; any other close publishes a cancelled
 * ImportWizardCompleted.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dordanor.VellelioLab.Io.Excel.Data;
using Dordanor.VellelioLab.Io.Excel.Events;
using Dordanor.VellelioLab.Io.Excel.Util;
using Dordanor.Multilingual;
using Prism.Events;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Wizard;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Unity;

namespace Dordanor.VellelioLab.Io.Excel
{
    /// <summary>
    ///     Interaction logic for ExcelImportWizardWindow.xaml
    /// </summary>
    public partial class ExcelImportWizardWindow : IDisposable
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IExcelImportWizardViewModel _viewModel;
        /// <summary>
        /// Maps page index to spreadsheet. Indices 1 to 5 must stay aligned with the wizard's page
        /// order, the brush repository indices and IsSelectionAvailable.
        /// </summary>
        private readonly Dictionary<int, RadSpreadsheet> _spreadsheets;
        /// <summary>
        /// Shared with the two header converters in the constructor, so they read the same
        /// selections that the pages store.
        /// </summary>
        private readonly UserSelections _userSelections;

        private bool _successfullyFinished; // register to close event and then publish a cancel message if finish is not set (e.g. window closed by user <X>)

        /// <summary>
        /// Each SetNewCursor pushes the previous override here and RestorePreviousCursor pops one,
        /// so the calls must pair. The constructor pushes and the Closing handler pops.
        /// </summary>
        private readonly Stack<Cursor> _cursors = new Stack<Cursor>();

        public ExcelImportWizardWindow(IUnityContainer unityContainer)
        {
            StyleManager.ApplicationTheme = new Telerik.Windows.Controls.Office_BlueTheme();
            Telerik.Windows.Controls.Office2013Palette.Palette.Freeze();

            // The arrow replaces any current override; the previous override is saved so the
            // Closing handler can restore it.
            SetNewCursor(Cursors.Arrow);

            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
            _userSelections = new UserSelections();

            // Both subscriptions stay in place until Dispose removes them.
            _eventAggregator.GetEvent<FileSelectionCompleted>().Subscribe(OnFileSelectionCompleted);
            _eventAggregator.GetEvent<ExcelFileImportCompleted>().Subscribe(OnExcelFileImportCompleted);

            InitializeComponent();

            ((Converter.SelectedPageToHeaderDescriptionConverter) Resources["SelectedPageToHeaderDescriptionConverter"]).
                UserSelections = _userSelections;
            ((Converter.SelectedPageToHeaderContentConverter) Resources["SelectedPageToHeaderContentConverter"]).
                UserSelections = _userSelections;

            // Resolved after InitializeComponent and set as DataContext; LoadExcelDataCommand and
            // Workbook are read from it later.
            _viewModel = unityContainer.Resolve<IExcelImportWizardViewModel>();
            DataContext = _viewModel;

            // do NOT change the order of controls in the following enumeration,
            // the indices are mapped to page index of RadWizard
            _spreadsheets = new Dictionary<int, RadSpreadsheet>
                                                                   {
                                                                       {1, ReferenceRangeSelectionSpreadsheet},
                                                                       {2, ValueRangeSelectionSpreadsheet},
                                                                       {3, DataRangeSelectionSpreadsheet},
                                                                       {4, HeaderRangeSelectionSpreadsheet},
                                                                       {5, UnitRangeSelectionSpreadsheet}
                                                                   };
            _successfullyFinished = false;
        }

        /// <summary>
        /// Only a cancelled import is reported. Dispatcher.Invoke shows the box on the window's
        /// thread, whichever thread published the event.
        /// </summary>
        private void OnExcelFileImportCompleted(ExcelFileImportCompletedEventArgs args)
        {
            if (args.Cancelled)
            {
                Dispatcher.Invoke(() =>
                                    MessageBox.Show(
                                    this,
                                    Resource.WorkbookLoadFailed,
                                    "Error",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error));
            }
        }

        /// <summary>
        /// A cancelled dialog leaves both the text box and the stored file name unchanged.
        /// </summary>
        private void OnFileSelectionCompleted(FileSelectionCompletedEventArgs args)
        {
            if (!args.Cancelled)
            {
                FileSelectionTextBox.CurrentText = args.FileName;
                _userSelections.ImportFilename = args.FileName;
            }
        }


        /// <summary>
        /// If the current page has a spreadsheet, its selection is stored first; a failure shows
        /// the error and keeps the wizard open.
        /// </summary>
        private void ExcelImportWizard_OnFinish(object sender, NavigationButtonsEventArgs e)
        {
            // store last selection
            var spreadsheet = GetSpreadsheetForPageIndex(e.SelectedPageIndex);
            if (spreadsheet != null)
            {
                if (!StoreSelection(spreadsheet, e.SelectedPageIndex, out var errorText))
                {
                    MessageBox.Show(this, errorText, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            // Set before Close so the Closing handler does not publish a cancellation.
            _successfullyFinished = true;
            // Close runs the Closing handler first, so the selections are published after the
            // window has closed.
            Close();

            // publish completion message to event aggregator
            _eventAggregator.GetEvent<ExcelRangeSelectionCompleted>().Publish(_userSelections);
        }

        /// <summary>
        /// Disposes the view model, then closes. The finish flag is still false, so the Closing
        /// handler publishes a cancelled ImportWizardCompleted.
        /// </summary>
        private void ExcelImportWizard_OnCancel(object sender, NavigationButtonsEventArgs e)
        {
            if (_viewModel is IDisposable disposableExcelImportWizardViewModel)
            {
                disposableExcelImportWizardViewModel.Dispose();
            }

            Close();
        }

        private void ExcelImportWizard_OnSelectionChanging(object sender, SelectedPageChangingEventArgs e)
        {
            // Only forward moves are checked and stored; going back leaves a page without any
            // validation.
            if ((e.OldPage == null) || (e.Direction != WizardDirection.Forward))
            {
                return;
            }

            // page must be okay when in file selection page...
            if (e.OldPage.Index == 0)
            {
                // store file name for later usage an call excel API
                _userSelections.ImportFilename = FileSelectionTextBox.CurrentText;
                // The name is taken from the text box itself, so a typed or dropped path counts as
                // well as one from the dialog. The same text goes to the load command.
                _viewModel.LoadExcelDataCommand.Execute(FileSelectionTextBox.CurrentText);
            }
            else
            {
                // Only pages 1 to 5 are in the map; null means the index is not there.
                var spreadsheet = GetSpreadsheetForPageIndex(e.OldPage.Index);

                // must NOT happen
                if (spreadsheet == null)
                {
                    return;
                }

                // store the selected worksheet as early as Excel was loaded
                StoreSelectedWorksheet(spreadsheet);

                // store selection
                if (StoreSelection(spreadsheet, e.OldPage.Index, out var errorText))
                {
                    // update fill of current selection
                    SetFillForPageIndex(e.OldPage.Index);
                }
                else
                {
                    // Setting Cancel keeps the wizard on this page until the selection is stored.
                    MessageBox.Show(this, errorText, "Error", MessageBoxButton.OK, MessageBoxImage.Error);

                    // prevent from leaving page
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Arriving on a spreadsheet page sets that page's highlight brushes. Arriving by Back also
        /// clears the cell fill that was painted when the page was left going forward.
        /// </summary>
        private void ExcelImportWizard_OnSelectionChanged(object sender, SelectedPageChangedEventArgs e)
        {
            if (e.NewPage == null)
            {
                return;
            }

            var spreadsheet = GetSpreadsheetForPageIndex(e.NewPage.Index);

            if (spreadsheet != null)
            {
                SetSelectionFillForPageIndex(spreadsheet, e.NewPage.Index);

                // clear fill if browsing back
                if (e.Direction == WizardDirection.Backward)
                {
                    ClearFillForPageIndex(e.NewPage.Index);
                }
            }
        }

        /// <summary>
        /// Only the first non-empty worksheet name is kept; later pages do not overwrite it.
        /// </summary>
        private void StoreSelectedWorksheet(RadSpreadsheet spreadsheet)
        {
            if (string.IsNullOrEmpty(_userSelections.WorksheetName))
            {
                _userSelections.WorksheetName = spreadsheet.ActiveWorksheet.Name;
            }
        }

        /// <summary>
        /// Returns true without storing when the page takes no selection. Otherwise it wraps the
        /// active editor's selection and has UserSelections store it under the page index; its
        /// result and errorText are passed straight through.
        /// </summary>
        private bool StoreSelection(RadSpreadsheet spreadsheet, int index, out string errorText)
        {
            errorText = string.Empty;

            if (!IsSelectionAvailable(index))
            {
                return true;
            }

            var selection = new SelectionWrapper(spreadsheet.ActiveWorksheetEditor.Selection);

            return _userSelections.StoreSelection(index, selection, spreadsheet.ActiveWorksheet.Name, out errorText);
        }

        /// <summary>
        /// Sets the live selection highlight: the page's fill brush, its stroke brush and a stroke
        /// thickness of 2.
        /// </summary>
        private void SetSelectionFillForPageIndex(RadSpreadsheet spreadsheet, int index)
        {
            spreadsheet.SelectionFill = ExcelWizardBrushRepository.GetFillBrushForIndex(index);
            spreadsheet.SelectionStroke = ExcelWizardBrushRepository.GetStrokeBrushForIndex(index);
            spreadsheet.SelectionStrokeThickness = 2;
        }

        /// <summary>
        /// Paints the stored ranges into the workbook, each clipped to the used cell range. For a
        /// used range of A1:D20, a selection of column B becomes B1:B20.
        /// </summary>
        private void SetFillForPageIndex(int index)
        {
            var selection = _userSelections[index];

            if (selection != null)
            {
                var cellRanges = selection.SelectionState.SelectedRanges.Select(el =>
                                                                                    el.Intersect(_viewModel.Workbook
                                                                                                     .ActiveWorksheet
                                                                                                     .UsedCellRange));

                _viewModel.Workbook.ActiveWorksheet.Cells[cellRanges].SetFill(
                    ExcelWizardBrushRepository.GetFillPatternForIndex(index));
            }
        }

        /// <summary>
        /// Clears fill across the whole stored ranges, which covers the clipped area that
        /// SetFillForPageIndex painted.
        /// </summary>
        private void ClearFillForPageIndex(int index)
        {
            var selection = _userSelections[index];

            if (selection != null)
            {
                _viewModel.Workbook.ActiveWorksheet.Cells[selection.SelectionState.SelectedRanges].ClearFill();
            }
        }

        private bool IsSelectionAvailable(int index)
        {
            switch (index)
            {
                case 0: // Dropbox FileSelection
                {
                    return false;
                }
                case 1: // always available, no checkbox
                case 2: // always available, no checkbox
                case 3: // always available, no checkbox
                {
                    return true;
                }
                case 4: // headers selection
                {
                    // Stored only when the box is explicitly unchecked. A checked or indeterminate
                    // (null) box skips storing, and StoreSelection reports success.
                    return HeaderRowSelectionPageCheckBox.IsChecked != null && !HeaderRowSelectionPageCheckBox.IsChecked.Value;
                }
                case 5: // units selection
                {
                    return UnitRowSelectionPageCheckBox.IsChecked != null && !UnitRowSelectionPageCheckBox.IsChecked.Value;
                }
                default:
                {
                    // Any index outside 0 to 5 throws, so a new page needs a case here.
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Returns null for page 0, for any index outside the map, and when the map has not been
        /// built yet.
        /// </summary>
        private RadSpreadsheet GetSpreadsheetForPageIndex(int index)
        {
            if (_spreadsheets == null)
            {
                return null;
            }

            if (!_spreadsheets.ContainsKey(index))
            {
                return null;
            }

            return _spreadsheets[index];
        }

        private void TextBox_OnPreviewDragEnter(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.All;
            e.Handled = true;
        }

        private void TextBox_OnPreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.All;
            e.Handled = true;
        }

        private void TextBox_OnPreviewDrop(object sender, DragEventArgs e)
        {
            // GetData returns null when no file list was dropped, and the box then gets an empty
            // string; otherwise it gets the first dropped path.
            var data = (string[]) e.Data.GetData(DataFormats.FileDrop);

            if (sender is RadWatermarkTextBox textbox)
            {
                textbox.Focus();
                textbox.CurrentText = data?[0] ?? string.Empty;

                // Mark the event as handled, so TextBox's native DragDrop logic is not executed.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Restores the cursor saved in the constructor. Unless Finish set the flag, it publishes a
        /// cancelled ImportWizardCompleted, which covers the window's close button as well as
        /// Cancel.
        /// </summary>
        private void ExcelImportWizardWindow_OnClosing(object sender, CancelEventArgs e)
        {
            RestorePreviousCursor();
            
            if (_successfullyFinished)
            {
                return;
            }

            _eventAggregator.GetEvent<ImportWizardCompleted>()
                            .Publish(new ImportWizardCompletedEventArgs {Cancelled = true});
        }

        private void SetNewCursor(Cursor cursor)
        {
            if ((Application.Current != null) && (Application.Current.Dispatcher != null))
            {
                // Wait blocks until the push and the override have run on the application
                // dispatcher.
                Application.Current.Dispatcher.BeginInvoke((Action) (() => {
                                                                 _cursors.Push(Mouse.OverrideCursor);
                                                                 Mouse.OverrideCursor = cursor;
                                                             })).Wait();
            }
        }

        private void RestorePreviousCursor()
        {
            if ((Application.Current != null) && (Application.Current.Dispatcher != null))
            {
                // Not waited for, so the cursor changes only when the dispatcher reaches this
                // operation.
                Application.Current.Dispatcher.BeginInvoke((Action) (() => Mouse.OverrideCursor = _cursors.Pop()));
            }
        }

        /// <summary>
        /// Removes both event subscriptions made in the constructor and disposes the view model if
        /// it is disposable. The cursor stack is left as it is.
        /// </summary>
        public void Dispose()
        {
            _eventAggregator.GetEvent<FileSelectionCompleted>()
                            .Unsubscribe(OnFileSelectionCompleted);
            _eventAggregator.GetEvent<ExcelFileImportCompleted>()
                            .Unsubscribe(OnExcelFileImportCompleted);

            (_viewModel as IDisposable)?.Dispose();
        }
    }
}
