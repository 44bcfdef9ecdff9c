/*
 * Exercises the spreadsheet import path end to end against a workbook written on the fly with the
 * Open XML SDK. WriteWorkbook puts a four-column sheet named Measurements in the temp folder.
 * CreateContainer wires the factories, the workbook reader and the file-format table into a Unity
 * container. CreateBinding builds a sheet binding and sends it through a serialize and deserialize
 * round trip. The tests then check several behaviours: the workbook reader publishes one
 * completion event per read, the loader turns the bound cells into typed document nodes, the
 * factories pick binding and loader types by file extension, and the importer reports unreadable
 * or already-added files as issues.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Dordanor.Diagnostics;
using Dordanor.Multilingual;
using Dordanor.VellelioLab.Io;
using Dordanor.VellelioLab.Io.Excel;
using Dordanor.VellelioLab.Io.Excel.Data;
using Dordanor.VellelioLab.Io.Excel.Events;
using Dordanor.VellelioLab.Io.Hdmb;
using DORDANOR.VELLELIO.Lab.DataTypes;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;
using Prism.Events;
using Unity;
using Unity.Injection;
using Xunit;

namespace Excel.Tests
{
    /// <summary>
    /// Each test builds its own container, but the document repository registered in it is the
    /// static VizPersistentData.Data. Anything a test adds there is seen by the other tests until
    /// it is removed.
    /// </summary>
    public class ExcelImportTests
    {
        // Column A: time (reference), B: temperature (numbers), C: flag (booleans), D: mode (text);
        // row 1 names, row 2 units.
        private static string WriteWorkbook(string name, double time0 = 0.0)
        {
            // The workbook goes to the temp folder under the caller's name, and each test passes a
            // name of its own so workbooks stay apart.
            var path = Path.Combine(Path.GetTempPath(), name);
            // Disposing the document at the end of this block writes the package out and closes
            // the file, which is why the path is only returned after the block.
            using (var document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();
                // Every cell shows the number format "0", so 20.5 is displayed as "21".
                workbookPart.AddNewPart<WorkbookStylesPart>().Stylesheet = new Stylesheet(new CellFormats(new CellFormat(), new CellFormat {NumberFormatId = 1, ApplyNumberFormat = true}));
                var sheetPart = workbookPart.AddNewPart<WorksheetPart>();
                // Rows as written are names, then units (blank for the flag and mode columns),
                // then three data rows. time0 replaces only the first time value, so
                // WriteWorkbook(name, 5.0) gives times 5, 1, 2.
                var rows = new[]
                {
                    new object[] {"Time", "Temp", "Flag", "Mode"}, new object[] {"s", "K", "", ""},
                    new object[] {time0, 20.5, true, "on"}, new object[] {1.0, 21.0, false, "off"}, new object[] {2.0, 22.25, true, "on"}
                };
                // Each cell reference is built from its indexes: column index 1 in row index 2
                // gives 'A'+1 = B and 2+1 = 3, so 20.5 lands in B3. Strings, the empty units
                // included, become inline strings, bools become Boolean cells, and everything else
                // is cast to double. Every cell uses style index 1, the '0' format.
                sheetPart.Worksheet = new DocumentFormat.OpenXml.Spreadsheet.Worksheet(new SheetData(rows.Select((row, r) =>
                    new Row(row.Select((v, c) => new Cell
                    {
                        CellReference = $"{(char) ('A' + c)}{r + 1}",
                        StyleIndex = 1U,
                        DataType = v is string ? CellValues.InlineString : v is bool ? CellValues.Boolean : CellValues.Number,
                        InlineString = v is string s ? new InlineString(new Text(s)) : null,
                        CellValue = v is string ? null : v is bool b ? new CellValue(b) : new CellValue((double) v)
                    })))));
                // The sheet is tied to its part through the relationship ID, and its name is the
                // table name that the bindings and the loaded nodes use.
                workbookPart.Workbook.AppendChild(new Sheets(new Sheet {Id = workbookPart.GetIdOfPart(sheetPart), SheetId = 1, Name = "Measurements"}));
            }

            return path;
        }

        /// <summary>
        /// The Excel extensions come from a semicolon-separated resource string, split into one
        /// entry each, while HDMB has a single extension.
        /// </summary>
        private static readonly FileFormat ExcelFormat = new FileFormat(() => "Excel", null, Resource.ExcelDataFileFileExt.Split(';'), Resource.ExcelFileExtFilter);
        private static readonly FileFormat HdmbFormat = new FileFormat(() => "HDMB", null, new[] {Resource.DefaultDataFileFileExt}, Resource.DataFileExtFilter);

        // The registrations the program's container creator (008) and configuration make.
        private static IUnityContainer CreateContainer()
        {
            var container = new UnityContainer();
            // Each tuple links a format to its binding, importer and loader types, in that order.
            var relationships = new FileFormatRelationships(new List<System.Tuple<FileFormat, Type, Type, Type>>
            {
                System.Tuple.Create(HdmbFormat, typeof(FileBinding), typeof(HdmbImporter), typeof(HdmbFileLoader)),
                System.Tuple.Create(ExcelFormat, typeof(ExcelFileBinding), typeof(ExcelImporter), typeof(ExcelFileLoader))
            });
            container.RegisterInstance<ILogger>(Logger.GetLogger("Excel.Tests"));
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            // One relationships object serves both as the format table and as the converter that
            // maps a binding back to its format.
            container.RegisterInstance<IFileFormatRelationships>(relationships);
            container.RegisterInstance(typeof(IFileFormatConverter), relationships);
            // The static repository is registered as it is, so the importer sees documents that a
            // test adds to it directly.
            container.RegisterInstance<IReadOnlyDocumentRepository>(VizPersistentData.Data);
            // DataSeriesFactory is built through its constructor taking a Func<string>, here one
            // that always returns "Series".
            container.RegisterType<IDataSeriesFactory, DataSeriesFactory>(new InjectionConstructor(new Func<string>(() => "Series")));
            container.RegisterType<IFileBindingFactory, FileBindingFactory>();
            container.RegisterType<IFileLoaderFactory, FileLoaderFactory>();
            container.RegisterType<IImporterFactory, ImporterFactory>();
            container.RegisterType<IExcelWorkbookReader, FormatProviderWrapper>();
            container.RegisterType<IExcelDocumentFactory, ExcelDocumentFactory>();
            return container;
        }

        // The binding the wizard makes for the sheet (reference column A, series B to D, names in
        // row 1, units in row 2), saved with the project and read back.
        private static ExcelFileBinding CreateBinding(IUnityContainer container, string path)
        {
            // The cast holds because the binding factory returns an ExcelFileBinding for an .xlsx
            // path, and every caller passes one.
            var binding = (ExcelFileBinding) container.Resolve<IFileBindingFactory>().Create(path);
            // Each DataSeriesBinding takes a name cell, a unit cell and a value range. For column
            // A that is A1 (Time), A2 (s) and A3:A5, the three data rows.
            var table = new ExcelTableBinding("Measurements") {Reference = new DataSeriesBinding("A1", "A2", "A3:A5")};
            // Columns B, C and D get the same pattern, for example "B1", "B2", "B3:B5" for Temp.
            table.DataSeries.AddRange("BCD".Select(c => new DataSeriesBinding($"{c}1", $"{c}2", $"{c}3:{c}5")));
            binding.TableBindings.Add(table);

            // A second binding for the same path is filled from the first one's serialized form
            // and returned instead, so every test works on what survives saving and reading back.
            var reloaded = (ExcelFileBinding) container.Resolve<IFileBindingFactory>().Create(path);
            reloaded.Deserialize(binding.Serialize());
            return reloaded;
        }

        [Theory]
        [InlineData("excel_tests_read.xlsx", true)]
        [InlineData("excel_tests_broken.xlsx", false)]
        public async Task L4_FormatProviderWrapperPublishesWorkbookOrCancel(string name, bool valid)
        {
            var path = WriteWorkbook(name);
            // In the broken case the written workbook is overwritten with plain text, so the file
            // exists but is no ZIP package.
            if (!valid) File.WriteAllText(path, "no zip package");
            var container = CreateContainer();
            var results = new List<ExcelFileImportCompletedEventArgs>();
            // Subscribing before the read catches the completion event, and Single later demands
            // exactly one such event per read.
            container.Resolve<IEventAggregator>().GetEvent<ExcelFileImportCompleted>().Subscribe(results.Add);

            await container.Resolve<IExcelWorkbookReader>().ReadWorkbookAsync(path);

            // A cancelled read carries no workbook, so the null-conditional yields null, which
            // equals the null expected value.
            Assert.Equal(!valid, results.Single().Cancelled);
            Assert.Equal(valid ? new[] {"Measurements"} : null, results.Single().Workbook?.Worksheets.Select(ws => ws.Name));
        }

        // The file page's text box passes its text unchecked: a missing file and an empty name.
        [Theory]
        [InlineData("excel_tests_absent.xlsx")]
        [InlineData("")]
        public async Task L4_FormatProviderWrapperCancelsForMissingOrEmptyFileName(string name)
        {
            // An empty name is passed on as an empty path rather than as the bare temp folder.
            var path = name == "" ? "" : Path.Combine(Path.GetTempPath(), name);
            // The absent file is deleted in both cases so that no earlier run can leave it behind;
            // File.Delete does nothing when the file is missing.
            File.Delete(Path.Combine(Path.GetTempPath(), "excel_tests_absent.xlsx"));
            var container = CreateContainer();
            var results = new List<ExcelFileImportCompletedEventArgs>();
            container.Resolve<IEventAggregator>().GetEvent<ExcelFileImportCompleted>().Subscribe(results.Add);

            await container.Resolve<IExcelWorkbookReader>().ReadWorkbookAsync(path);

            Assert.True(results.Single().Cancelled);
            Assert.Null(results.Single().Workbook);
        }

        [Fact]
        public async Task L4_ExcelFileLoaderBuildsDocumentFromBinding()
        {
            var path = WriteWorkbook("excel_tests_load.xlsx");
            var container = CreateContainer();

            var document = await new ExcelFileLoader(container).LoadFileAsync(CreateBinding(container, path));

            // Nodes are keyed first by sheet name and then by the names read from row 1. Each
            // column's node type follows its cell type: numbers give VizTypeDouble, booleans
            // VizTypeBool and strings VizTypeString.
            var component = (VizTypeNode) document.Nodes["Measurements"];
            var time = (VizTypeDouble) component.Nodes["Time"];
            Assert.Equal(new[] {0.0, 1.0, 2.0}, time.OrigValue);
            Assert.Equal("s", time.OrigUnit);
            // 20.5 and 22.25 come back unrounded although the '0' format displays them as 21 and
            // 22, so the loader reads stored values rather than displayed text.
            Assert.Equal(new[] {20.5, 21.0, 22.25}, ((VizTypeDouble) component.Nodes["Temp"]).OrigValue);
            Assert.Equal(new[] {true, false, true}, ((VizTypeBool) component.Nodes["Flag"]).OrigValue);
            Assert.Equal(new[] {"on", "off", "on"}, ((VizTypeString) component.Nodes["Mode"]).OrigValue);
            // The reference path joins the table name and the reference series name with a
            // backslash.
            Assert.Equal("Measurements\\Time", document.ReferenceValuePath);
        }

        // One loader, two files: the second is read itself and its reference (ID "Time(1)") resolves.
        [Fact]
        public async Task L4_ExcelFileLoaderReadsEachFile()
        {
            var container = CreateContainer();
            var loader = new ExcelFileLoader(container);
            // The first load only primes the loader, and its result is not checked.
            await loader.LoadFileAsync(CreateBinding(container, WriteWorkbook("excel_tests_first.xlsx")));

            var second = await loader.LoadFileAsync(CreateBinding(container, WriteWorkbook("excel_tests_second.xlsx", 5.0)));

            // The first value 5.0 tells the second file apart from the first one's 0.0. A missing
            // default reference makes the actual value null and fails the comparison.
            Assert.Equal(new[] {5.0, 1.0, 2.0}, ((VizTypeDouble) second.DefaultReference)?.OrigValue);
        }

        [Theory]
        [InlineData("data.xlsx", typeof(ExcelFileBinding), typeof(ExcelFileLoader))]
        [InlineData("run.hdmb", typeof(FileBinding), typeof(HdmbFileLoader))]
        [InlineData("RUN.HDMB", typeof(FileBinding), typeof(HdmbFileLoader))]
        [InlineData("notes.txt", null, null)]
        public void L4_FactoriesPickByExtension(string filename, Type? bindingType, Type? loaderType)
        {
            var container = CreateContainer();

            // Only the file name matters, since these files are never created. "RUN.HDMB" checks
            // that the extension match ignores case, and .txt matches no format, so the factory
            // returns null.
            var binding = container.Resolve<IFileBindingFactory>().Create(Path.Combine(Path.GetTempPath(), filename));

            Assert.Equal(bindingType, binding?.GetType());
            // Without a binding there is no format to convert, so the loader check is skipped.
            if (binding != null)
            {
                // The binding is mapped back to its format, and the loader factory is asked for
                // that format's loader.
                var format = container.Resolve<IFileFormatConverter>().Convert(binding);
                Assert.Equal(loaderType, container.Resolve<IFileLoaderFactory>().Create(format).GetType());
            }
        }

        [Fact]
        public void L4_ImporterLoadsListAndRefusesLoadedDocument()
        {
            var path = WriteWorkbook("excel_tests_import.xlsx");
            var container = CreateContainer();
            var binding = CreateBinding(container, path);
            // The importer is created from the Excel format directly, not through a binding.
            var importer = container.Resolve<IImporterFactory>().Create(ExcelFormat);
            var results = new List<ImportCompletedEventArgs>();
            var issues = new List<ImportIssue>();
            importer.ProgressCompleted += (s, e) => results.Add(e);
            importer.ImportIssueOccurred += (s, e) => issues.Add(e.Issue);

            // This binding names a file that does not exist. Imported together with the valid
            // binding, it yields a ReadError issue while the valid one still loads.
            var missing = container.Resolve<IFileBindingFactory>().Create(Path.Combine(Path.GetTempPath(), "excel_tests_missing.xlsx"));
            // The completion list is read right after Import returns, so the test relies on
            // ProgressCompleted being raised before Import returns.
            importer.Import(new List<FileBinding> {binding, missing});
            var loaded = results.Single().LoadedDocuments.Single();
            // Adding the loaded document to the shared repository makes the second import of the
            // same binding find it already in the project. The finally block takes it out again so
            // no other test sees it.
            VizPersistentData.Data.AddDataSource(loaded);
            try
            {
                importer.Import(new List<FileBinding> {binding});
            }
            finally
            {
                VizPersistentData.Data.RemoveDataSource(loaded);
            }

            Assert.Equal(binding.Hash, loaded.ID);
            // The refused import still completes, with nothing loaded and no error. The refusal
            // shows up only as the FileAlreadyInProject issue, after the first call's ReadError.
            Assert.Empty(results[1].LoadedDocuments);
            Assert.Null(results[1].Error);
            Assert.Equal(new[] {ImportIssue.ReadError, ImportIssue.FileAlreadyInProject}, issues.ToArray());
        }
    }
}
