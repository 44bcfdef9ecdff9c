using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Dordanor.Diagnostics;
using Dordanor.Multilingual;
using Dordanor.VellelioLab.Io;
using Dordanor.VellelioLab.Io.Excel;
using Dordanor.VellelioLab.Io.Excel.Converter;
using Dordanor.VellelioLab.Io.Excel.Data;
using Dordanor.VellelioLab.Io.Hdmb;
using DORDANOR.VELLELIO.Lab.DataTypes;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;
using Prism.Events;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Unity;
using Unity.Injection;
using Xunit;
using EditorSelection = Telerik.Windows.Controls.Spreadsheet.Worksheets.Selection;

namespace Excel.Tests
{
    public class ExcelImportTests
    {
        // Column A: time (reference), B: temperature (numbers), C: flag (booleans); row 1 names, row 2 units.
        private static string WriteWorkbook(string name)
        {
            var path = Path.Combine(Path.GetTempPath(), name);
            using (var document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();
                var sheetPart = workbookPart.AddNewPart<WorksheetPart>();
                var rows = new[]
                {
                    new object[] {"Time", "Temp", "Flag"}, new object[] {"s", "K", ""},
                    new object[] {0.0, 20.5, true}, new object[] {1.0, 21.0, false}, new object[] {2.0, 22.25, true}
                };
                sheetPart.Worksheet = new DocumentFormat.OpenXml.Spreadsheet.Worksheet(new SheetData(rows.Select((row, r) =>
                    new Row(row.Select((v, c) => new Cell
                    {
                        CellReference = $"{(char) ('A' + c)}{r + 1}",
                        DataType = v is string ? CellValues.InlineString : v is bool ? CellValues.Boolean : CellValues.Number,
                        InlineString = v is string s ? new InlineString(new Text(s)) : null,
                        CellValue = v is string ? null : v is bool b ? new CellValue(b) : new CellValue((double) v)
                    })))));
                workbookPart.Workbook.AppendChild(new Sheets(new Sheet {Id = workbookPart.GetIdOfPart(sheetPart), SheetId = 1, Name = "Measurements"}));
            }

            return path;
        }

        private static FileFormat ExcelFormat = new FileFormat(() => "Excel", null, Resource.ExcelDataFileFileExt.Split(';'), Resource.ExcelFileExtFilter);
        private static FileFormat HdmbFormat = new FileFormat(() => "HDMB", null, new[] {Resource.DefaultDataFileFileExt}, Resource.DataFileExtFilter);

        // The registrations the program's container creator (008) and configuration make.
        private static IUnityContainer CreateContainer(IReadOnlyDocumentRepository repository = null)
        {
            var container = new UnityContainer();
            var relationships = new FileFormatRelationships(new List<Tuple<FileFormat, Type, Type, Type>>
            {
                Tuple.Create(HdmbFormat, typeof(FileBinding), typeof(HdmbImporter), typeof(HdmbFileLoader)),
                Tuple.Create(ExcelFormat, typeof(ExcelFileBinding), typeof(ExcelImporter), typeof(ExcelFileLoader))
            });
            container.RegisterInstance<ILogger>(Logger.GetLogger("Excel.Tests"));
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance<IFileFormatRelationships>(relationships);
            container.RegisterInstance<IReadOnlyDocumentRepository>(repository ?? VizPersistentData.Data);
            container.RegisterType<IDataSeriesFactory, DataSeriesFactory>(new InjectionConstructor(new Func<string>(() => "Series")));
            container.RegisterType<IFileBindingFactory, FileBindingFactory>();
            container.RegisterType<IFileLoaderFactory, FileLoaderFactory>();
            container.RegisterType<IImporterFactory, ImporterFactory>();
            container.RegisterType<IExcelWorkbookReader, FormatProviderWrapper>();
            container.RegisterType<IExcelDocumentFactory, ExcelDocumentFactory>();
            container.RegisterType<IExcelFileBindingConverter, UserSelectionsToExcelFileBindingConverter>();
            return container;
        }

        // "col 0", "cols 1-2", "rows 2-4", "row 0;row 0" (two ranges), "" (nothing marked), as the
        // spreadsheet editor holds them.
        private static ISelection Select(string ranges)
        {
            var selection = new EditorSelection();
            foreach (var part in ranges.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries))
            {
                var words = part.Split(' ');
                var bounds = words[1].Split('-').Select(int.Parse).ToArray();
                var last = bounds.Last();
                selection.Select(words[0].StartsWith("col")
                    ? new CellRange(0, bounds[0], EditorSelection.RowCount - 1, last)
                    : new CellRange(bounds[0], 0, last, EditorSelection.ColumnCount - 1), false);
            }

            return new SelectionWrapper(selection);
        }

        private static UserSelections SelectAll(string filename)
        {
            var selections = new UserSelections {ImportFilename = filename, WorksheetName = "Measurements"};
            var pages = new[] {"col 0", "cols 1-2", "rows 2-4", "row 0", "row 1"};
            for (var page = 1; page <= pages.Length; page++)
            {
                Assert.True(selections.StoreSelection(page, Select(pages[page - 1]), "Measurements", out var error), error);
            }

            return selections;
        }

        [Theory]
        [InlineData(1, "", "Measurements", nameof(Resource.SelectSingleFullRowOrColumnOnly))]
        [InlineData(1, "cols 0-1", "Measurements", nameof(Resource.SelectSingleFullColumnOnly))]
        [InlineData(2, "rows 1-2", "Measurements", nameof(Resource.SelectFullColumnsOnly))]
        [InlineData(3, "cols 1-2", "Measurements", nameof(Resource.SelectFullRowsOnly))]
        [InlineData(4, "row 0;row 0", "Measurements", nameof(Resource.SelectSingleFullRowOnly))]
        [InlineData(5, "rows 1-2", "Measurements", nameof(Resource.SelectSingleFullRowOnly))]
        [InlineData(4, "row 0", "Other", nameof(Resource.MakeAllSelectionsOnSameWorksheet))]
        public void L4_RangeRulesRejectSelectionAndKeepThePreviousOne(int page, string ranges, string worksheet, string errorName)
        {
            var selections = SelectAll("data.xlsx");
            var stored = selections[page];

            Assert.False(selections.StoreSelection(page, Select(ranges), worksheet, out var error));
            Assert.Equal(Resource.ResourceManager.GetString(errorName), error);
            Assert.Same(stored, selections[page]);
        }

        [Fact]
        public void L4_SelectionsConvertToBindingAndLoadIntoDocument()
        {
            var path = WriteWorkbook("excel_tests_load.xlsx");
            var container = CreateContainer();

            var binding = container.Resolve<IExcelFileBindingConverter>().Convert(SelectAll(path));

            var table = binding.TableBindings.Single();
            Assert.Equal("Measurements", table.Worksheet);
            Assert.Equal(new[] {"A1", "A2", "A3:A5"}, new[] {table.Reference.NameCell, table.Reference.UnitCell, table.Reference.DataRange});
            Assert.Equal(new[] {"B1|B2|B3:B5", "C1|C2|C3:C5"}, table.DataSeries.Select(s => $"{s.NameCell}|{s.UnitCell}|{s.DataRange}"));

            var document = new ExcelFileLoader(container).LoadFileAsync(binding).GetAwaiter().GetResult();

            var component = (VizTypeNode) document.Nodes["Measurements"];
            var time = (VizTypeDouble) component.Nodes["Time"];
            var temp = (VizTypeDouble) component.Nodes["Temp"];
            Assert.Equal(new[] {0.0, 1.0, 2.0}, time.OrigValue);
            Assert.Equal("s", time.OrigUnit);
            Assert.Equal(new[] {20.5, 21.0, 22.25}, temp.OrigValue);
            Assert.Equal(new[] {true, false, true}, ((VizTypeBool) component.Nodes["Flag"]).OrigValue);
            Assert.Equal("Measurements\\Time", document.ReferenceValuePath);
        }

        [Theory]
        [InlineData("data.xlsx", typeof(ExcelFileBinding), typeof(ExcelFileLoader))]
        [InlineData("run.hdmb", typeof(FileBinding), typeof(HdmbFileLoader))]
        [InlineData("notes.txt", null, null)]
        public void L4_FactoriesPickByExtension(string filename, Type bindingType, Type loaderType)
        {
            var container = CreateContainer();

            var binding = container.Resolve<IFileBindingFactory>().Create(Path.Combine(Path.GetTempPath(), filename));

            Assert.Equal(bindingType, binding?.GetType());
            if (binding != null)
            {
                var format = container.Resolve<IFileFormatConverter>().Convert(binding);
                Assert.Equal(loaderType, container.Resolve<IFileLoaderFactory>().Create(format).GetType());
            }
        }

        [Fact]
        public void L4_ImporterLoadsListAndRefusesLoadedDocument()
        {
            var path = WriteWorkbook("excel_tests_import.xlsx");
            var container = CreateContainer();
            var binding = container.Resolve<IExcelFileBindingConverter>().Convert(SelectAll(path));
            var importer = container.Resolve<IImporterFactory>().Create(ExcelFormat);
            var results = new List<ImportCompletedEventArgs>();
            var issues = new List<ImportIssue>();
            importer.ProgressCompleted += (s, e) => results.Add(e);
            importer.ImportIssueOccurred += (s, e) => issues.Add(e.Issue);

            importer.Import(new List<FileBinding> {binding});
            var loaded = results.Single().LoadedDocuments.Single();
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
            Assert.Empty(results[1].LoadedDocuments);
            Assert.Equal(new[] {ImportIssue.FileAlreadyInProject}, issues);
        }
    }
}
