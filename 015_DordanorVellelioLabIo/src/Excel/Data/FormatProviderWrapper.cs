using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Dordanor.Diagnostics;
using Dordanor.VellelioLab.Io.Excel.Events;
using Prism.Events;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model.Protection;
using Unity;

namespace Dordanor.VellelioLab.Io.Excel.Data
{
    /// <summary>
    /// Wraps the telerik format provider in an asynchronous call and makes the resulting
    /// worksheets protected, so that the users have to unprotect them.
    /// </summary>
    public class FormatProviderWrapper : IExcelWorkbookReader
    {
        private CancellationTokenSource _cancellationTokenSource;

        [Dependency]
        public ILogger Logger { get; set; }

        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        /// <inheritdoc />
        public async Task ReadWorkbookAsync(string filename)
        {
            // This is a default token that can never be cancelled. Only the linked source below is
            // cancelled by CancelAsync.
            var cancellationToken = new CancellationToken();

            // The source is replaced on each read. CancelAsync throws NullReferenceException if no
            // read has started yet.
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

            await Task.Factory.StartNew(() =>
                                        {
                                            DoWork(filename);
                                        }
                                      , cancellationToken);
        }

        /// <inheritdoc />
        public void CancelAsync()
        {
            _cancellationTokenSource.Cancel();
        }

        private void DoWork(string filename)
        {
            try
            {
                // FileShare.ReadWrite lets the file be read while another program has it open for
                // writing.
                using (Stream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // Notify Import started
                    EventAggregator.GetEvent<ExcelFileImportStarted>().Publish();

                    // Import Workbook
                    var fp = new XlsxFormatProvider();
                    // Cancellation is checked only before and after the import; a running Import
                    // call is not interrupted.
                    _cancellationTokenSource.Token.ThrowIfCancellationRequested();
                    var importedWorkbook = fp.Import(stream);
                    _cancellationTokenSource.Token.ThrowIfCancellationRequested();

                    /*
                     * Protect ALL worksheets, so the users MUST unlock the worksheets before continueing.
                     * Since we can't trace to which worksheet the user is spread changing
                     * to another sheet and forgetting to protect the previous one leaves us in a state
                     * where we never know which worksheet may or may not change.
                     */
                    foreach (var sheet in importedWorkbook.Worksheets)
                    {
                        // Protection is applied so that the user must unprotect a sheet before
                        // editing it.
                        sheet.Protect("protect", WorksheetProtectionOptions.Default);
                    }

                    EventAggregator.GetEvent<ExcelFileImportCompleted>()
                        .Publish(new ExcelFileImportCompletedEventArgs()
                        {
                            Cancelled = false,
                            Workbook = importedWorkbook
                        });
                }
            }
            catch (Exception e)
            {
                Logger.Fatal(CallerMemberInfo.Create(), $"An error occured while reading the document <{filename}>", e);
                EventAggregator.GetEvent<ExcelFileImportCompleted>()
                    .Publish(new ExcelFileImportCompletedEventArgs()
                    {
                        Cancelled = true,
                        Workbook = null
                    });
            }
        }
    }
}
