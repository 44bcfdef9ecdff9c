/*
 * Loads an Excel file binding into a VizDocument asynchronously and reports through the logger and
 * two progress events. The workbook comes from one of two places. It is taken from the import
 * wizard through the ImportWizardCompleted event, or, when none is held, the workbook reader reads
 * the file and the workbook is caught from the ExcelFileImportCompleted event. The document
 * factory then maps the workbook cells to series, and the held workbook is cleared afterwards.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Dordanor.Diagnostics;
using DORDANOR.VELLELIO.Lab.DataTypes;
using Dordanor.VellelioLab.Io.Excel.Data;
using Dordanor.VellelioLab.Io.Excel.Events;
using Prism.Events;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Unity;

namespace Dordanor.VellelioLab.Io.Excel
{
    /// <summary>
    /// Excel loader that supports loading with excel lib
    /// </summary>
    public class ExcelFileLoader : IFileLoaderAsync
    {
        private readonly IExcelWorkbookReader _excelWorkbookReader;
        private readonly IExcelDocumentFactory _excelDocumentFactory;
        private readonly ILogger _logger;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Shared by both event handlers and LoadFileAsync; a non-null value makes LoadFileAsync
        /// skip reading the file.
        /// </summary>
        public Workbook Workbook { get; set; }


        /// <summary>
        /// Creates an instance of <see cref="ExcelFileLoader"/>. 
        /// </summary>
        /// <param name="unityContainer"></param>
        public ExcelFileLoader(IUnityContainer unityContainer)
        {
            _logger = unityContainer.Resolve<ILogger>();
            _excelDocumentFactory = unityContainer.Resolve<IExcelDocumentFactory>();
            _excelWorkbookReader = unityContainer.Resolve<IExcelWorkbookReader>();
            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
            // Subscribing in the constructor lets a wizard that finishes before LoadFileAsync hand
            // over the workbook it already read.
            _eventAggregator.GetEvent<ImportWizardCompleted>().Subscribe(OnImportWizardCompleted);
        }

        private void OnImportWizardCompleted(ImportWizardCompletedEventArgs obj)
        {
            if (obj.UserState is Workbook workbook)
            {
                Workbook = workbook;
            }
        }
        public event ProgressChangedEventHandler ProgressChanged;

        #region IFileLoader Members

        public event AsyncCompletedEventHandler ProgressCompleted;

        public async Task<VizDocument> LoadFileAsync(DORDANOR.VELLELIO.Lab.DataTypes.DataSource.FileBinding fileBinding)
        {
            // A missing file is logged and reported as a failed completion carrying the exception,
            // and the method returns null instead of throwing.
            if (!fileBinding.Source.Exists)
            {
                var fileNotFoundException = new FileNotFoundException("could not find file", fileBinding.Source.Name);

                _logger.Log(LogLevel.Error, CallerMemberInfo.Create(GetType(), nameof(LoadFileAsync)),
                    fileNotFoundException, this);

                ProgressCompleted?.Invoke(
                    this, new AsyncCompletedEventArgs(fileNotFoundException, false, null));
                return null;
            }

            if (Workbook == null)
            {
                // The import-completed handler is attached only around the read, so Workbook is
                // taken from the event expected during ReadWorkbookAsync and not from imports at
                // other times.
                _eventAggregator.GetEvent<ExcelFileImportCompleted>().Subscribe(OnExcelFileImportCompleted);
                await _excelWorkbookReader.ReadWorkbookAsync(fileBinding.Source.FullName);
                _eventAggregator.GetEvent<ExcelFileImportCompleted>().Unsubscribe(OnExcelFileImportCompleted);
            }

            var progressMessage = $"Start loading <{fileBinding.Source.FullName}>";
            _logger.Info(CallerMemberInfo.Create(GetType(), nameof(LoadFileAsync)), progressMessage);
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(0, progressMessage));

            var stopWatch = new Stopwatch();
            stopWatch.Start();
            // The binding is cast with as, so a binding of another type reaches the factory as
            // null.
            var vizDocument = _excelDocumentFactory.CreateDocument(Workbook, fileBinding as ExcelFileBinding);
            // The workbook serves this file only; the next file is read again.
            Workbook = null;
            // The elapsed time covers only document creation, because the stopwatch starts after
            // any workbook read.
            progressMessage = $"Ended loading <{fileBinding.Source.FullName}> after {stopWatch.Elapsed.TotalMilliseconds} milliseconds";
            _logger.Info(CallerMemberInfo.Create(GetType(), nameof(LoadFileAsync)), progressMessage);
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(100, $"Finished loading {vizDocument.Name}"));
            ProgressCompleted?.Invoke(
                this, new AsyncCompletedEventArgs(
                    null, false, vizDocument));
            return vizDocument;
        }

        private void OnExcelFileImportCompleted(ExcelFileImportCompletedEventArgs obj)
        {
            Workbook = obj.Workbook;
        }
        #endregion
    }
}
