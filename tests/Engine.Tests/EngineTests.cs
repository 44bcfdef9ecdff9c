/*
 * Tests the HDMB result-file engine, from writing to comparing. Sample files are written through
 * HdmbDocument directly, through HdmbWriter from an attributed model, or through HdmbSampleFile.
 * They are loaded back as a VizDocument and checked by path, value, unit and unit category. A
 * compare helper runs the node comparer on two loaded files under XML accuracy settings and
 * returns its report entries. Further tests cover unit conversion, the list views, comparer
 * bounds, the flattener's skip settings and the translation dictionary of PublicResources. Each
 * test instance gets its own temporary directory, created in the constructor and removed with its
 * contents in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Types;
using Dordanor.Multilingual;
using Dordanor.Net.Physics.Units;
using Dordanor.Translation;
using DORDANOR.VELLELIO.Lab.DataTypes;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;
using DORDANOR.VELLELIO.Lab.DataTypes.DataTypes.Comparer;
using DORDANOR.VELLELIO.Lab.Utilities;
using Dordanor.VellelioLab.Io.Hdmb;
using Prism.Events;
using Visualizer.Tools;
using Xunit;

// HdmbDocument keeps class versions in static tables: files are written and loaded one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Engine.Tests
{
    public class EngineTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test, so a new GUID per instance keeps the files of
        /// different tests apart.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "EngineTests_" + Guid.NewGuid().ToString("N"));

        public EngineTests() => Directory.CreateDirectory(_dir);

        /// <summary>
        /// The deletion is recursive, so every file a test wrote goes with the folder.
        /// </summary>
        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>
        /// Writes a transient file with the time axis 0, 1, 2. Each SampleValue therefore needs at
        /// least three values, and only the first three are written.
        /// </summary>
        private string Sample(string name, params SampleValue[] values)
        {
            var path = Path.Combine(_dir, name + ".hdmb");
            HdmbSampleFile.Write(path, true, new[] { 0f, 1f, 2f }, values);
            return path;
        }

        /// <summary>
        /// Blocks on LoadFileAsync so the tests can stay synchronous. Each load gets a new
        /// container holding only a logger.
        /// </summary>
        private static VizDocument Load(string path)
            => new HdmbFileLoader(HdmbSampleFile.CreateContainer()).LoadFileAsync(new FileBinding(path)).GetAwaiter().GetResult();

        /// <summary>
        /// A float value p of PUMP1 in bar, with unit group Pressure so the loader can give it the
        /// Pressure unit category.
        /// </summary>
        private static SampleValue Pressure(params float[] bar) => new SampleValue("PUMP1", "p", "bar", "Pressure", bar);

        /// <summary>H3 engine half as AsyncHdmbFileComparer runs it.</summary>
        private static IList<ReportEntry> Compare(string referencePath, string targetPath, string pressureAccuracyPa = "1")
        {
            // The settings have a default accuracy of 0.001 in % with a zero threshold. They also
            // give an absolute accuracy for the Pressure category in Pa, although the sample
            // values are stored in bar.
            var settings = XDocument.Parse(
                "<HdmbComparerSettings><VizTypeNodeComparerSettings ComponentsToSkip=\"\" /><ComparerAccuracySettings>" +
                "<ComparerAccuracySetting UnitCategory=\"default\" Accuracy=\"0.001\" ConsiderAsZeroThreshold=\"1E-10\" Unit=\"%\" />" +
                $"<ComparerAccuracySetting UnitCategory=\"Pressure\" Accuracy=\"{pressureAccuracyPa}\" Unit=\"Pa\" />" +
                "</ComparerAccuracySettings></HdmbComparerSettings>");
            var reference = Load(referencePath);
            var target = Load(targetPath);
            // The reference file's time axis is passed to the reporting strategy.
            var time = (VizTypeFloat)reference.GetVizTypeByPathname(HdmbSampleFile.SimComponent + "\\Dynamic node\\Time");
            // GetReport is called inside the using block, before the strategy is disposed.
            using (var strategy = new HdmbReportingStrategy(time.OrigValue.Cast<float>().ToList(), true))
            {
                var comparer = new VizTypeNodeComparer
                {
                    UnityContainer = HdmbSampleFile.CreateContainer(),
                    EventAggregator = new EventAggregator(),
                    ReportingStrategy = strategy
                };
                // The settings are applied before Equals. Equals's result is ignored here, and the
                // test looks only at the report it fills.
                comparer.SetSessionConfiguration(settings);
                comparer.Equals(reference, target);
                return comparer.GetReport();
            }
        }

        [Fact]
        public void L1_L2_WrittenFileLoadsBackWithValuesUnitsAndIterations()
        {
            var path = Sample("a", Pressure(1f, 1.5f, 2f));
            var doc = Load(path);

            Assert.NotNull(doc);
            // A path joins the component, the node ("Static node" or "Dynamic node") and the value
            // id with backslashes.
            var isTransient = (VizTypeBool)doc.GetVizTypeByPathname(HdmbSampleFile.SimComponent + "\\Static node\\IsTransient");
            Assert.True(isTransient.OrigValue[0]);
            var time = (VizTypeFloat)doc.GetVizTypeByPathname(HdmbSampleFile.SimComponent + "\\Dynamic node\\Time");
            Assert.Equal(new[] { 0f, 1f, 2f }, time.OrigValue.Cast<float>());
            var p = (VizTypeFloat)doc.GetVizTypeByPathname("PUMP1\\Dynamic node\\p");
            Assert.Equal(new[] { 1f, 1.5f, 2f }, p.OrigValue.Cast<float>());
            Assert.Equal("bar", p.OrigUnit);
            // The unit category is only checked after AssignUnitCategory has mapped the written
            // unit group Pressure to a category.
            p.AssignUnitCategory();
            Assert.Equal("Pressure", p.UnitCategory.Id);
        }

        [Fact]
        public void L1_XmlExportHoldsComponentsAndStaticValues()
        {
            var xmlPath = Path.Combine(_dir, "export.xml");
            // The XML export runs in the callback before Close. The .hdmb file is written too but
            // is not read here.
            HdmbSampleFile.Write(Path.Combine(_dir, "x.hdmb"), true, new[] { 0f }, new[] { Pressure(1f) }, doc => doc.SaveAsXml(xmlPath));

            var components = XDocument.Load(xmlPath).Root.Element("ComponentData").Elements("Component").ToList();
            // Components appear in creation order: the simulation-parameter component first, then
            // PUMP1.
            Assert.Equal(new[] { HdmbSampleFile.SimComponent, "PUMP1" }, components.Select(c => (string)c.Attribute("ComponentID")));
            var isTransient = components[0].Descendants("BoolValue").Single(v => (string)v.Attribute("ID") == "IsTransient");
            Assert.Equal("True", isTransient.Value);
        }

        /// <summary>
        /// An attributed model for HdmbWriter. It has a static bool, a dynamic pressure marked as a
        /// difference, and a parts list whose elements write their own dynamic values.
        /// </summary>
        public class PumpModel
        {
            [HdmbOutput(OutputType = HdmbOutputType.Static)]
            public bool On { get; set; } = true;

            [HdmbOutput(OutputType = HdmbOutputType.Dynamic, ValueContext = HdmbValueContext.Difference)]
            public Pressure Dp { get; set; }

            [HdmbParts(OutputType = HdmbOutputType.Dynamic)]
            public List<Blade> Blades { get; } = new List<Blade> { new Blade() };
        }

        /// <summary>
        /// A part's Id becomes the last segment of each of its value paths, as B1 in
        /// Blades\Load\B1.
        /// </summary>
        public class Blade : Dordanor.HdmbLib.Interfaces.IPartElement
        {
            public string Id => "B1";

            [HdmbOutput(OutputType = HdmbOutputType.Dynamic)]
            public Pressure Load { get; set; } = new Pressure(5.0);
        }

        [Fact]
        public void L1_HdmbWriterWritesAttributedModel()
        {
            var path = Path.Combine(_dir, "w.hdmb");
            var model = new PumpModel();
            var doc = new HdmbDocument(HdmbSampleFile.CreateContainer());
            doc.SetFileName(path);
            var writer = new HdmbWriter(doc, model, new CascadedResourceProvider(CultureInfo.GetCultureInfo("en-US"), new Dictionary<string, Dictionary<string, string>>()), null);
            // The writer is bound to the document and the model instance. Register names the type
            // and the component, and each later WriteResults records one iteration from the
            // model's current values.
            writer.Register("PUMP", "PUMP1");
            // There are two iterations. Dp is replaced before each write while On and the blade
            // load stay constant, which is why Blades\Load\B1 reads 5, 5.
            foreach (var pa in new[] { 100.0, 250.0 })
            {
                model.Dp = new Pressure(pa);
                writer.WriteResults();
            }
            doc.Close();

            // The file is loaded only after Close.
            var loaded = Load(path);
            Assert.True(((VizTypeBool)loaded.GetVizTypeByPathname("PUMP1\\Static node\\On")).OrigValue[0]);
            var dp = (VizTypeFloat)loaded.GetVizTypeByPathname("PUMP1\\Dynamic node\\Dp");
            Assert.Equal(new[] { 100f, 250f }, dp.OrigValue.Cast<float>());
            Assert.Equal("Pa", dp.OrigUnit);
            dp.AssignUnitCategory();
            // The Difference value context on Dp gives the Pressure_differences category instead
            // of Pressure, though the unit is Pa either way.
            Assert.Equal("Pressure_differences", dp.UnitCategory.Id);
            var blade = (VizTypeFloat)loaded.GetVizTypeByPathname("PUMP1\\Dynamic node\\Blades\\Load\\B1");
            Assert.Equal(new[] { 5f, 5f }, blade.OrigValue.Cast<float>());
        }

        [Fact]
        public void L1_ComponentKeepsTheStaticDateOfItsType()
        {
            var doc = new HdmbDocument(HdmbSampleFile.CreateContainer());
            doc.SetFileName(Path.Combine(_dir, "d.hdmb"));
            // The date is set on the type's static values before the component exists. The
            // component created afterwards must still report it.
            var type = doc.RegisterType("PUMP");
            type.StaticValues.RegisterDateValue("Built");
            ((Dordanor.HdmbLib.Interfaces.IHdmbValueGroup)type.StaticValues).SetDateValue("Built", new DateTime(2021, 5, 4));

            Assert.Equal(new DateTime(2021, 5, 4), doc.CreateComponent("PUMP", "PUMP1").GetStaticVal().GetDateValue("Built"));
            doc.Close();
        }

        [Fact]
        public void H3_EqualFilesGiveNoEntry()
        {
            Assert.Empty(Compare(Sample("r", Pressure(1f, 1.5f, 2f)), Sample("t", Pressure(1f, 1.5f, 2f))));
        }

        [Theory]
        [InlineData("500", 0)] // 0.004 bar = 400 Pa lies within 500 Pa
        [InlineData("300", 1)] // ... but not within 300 Pa: the accuracy is taken in Pa, the values in bar
        public void H3_AbsoluteAccuracyInAnotherUnitIsConverted(string accuracyPa, int expectedEntries)
        {
            // Only the middle step differs. When an entry is reported, it carries the whole
            // reference series 1, 1.5, 2, not just the differing value.
            var report = Compare(Sample("r", Pressure(1f, 1.5f, 2f)), Sample("t", Pressure(1f, 1.504f, 2f)), accuracyPa);

            Assert.Equal(expectedEntries, report.Count);
            Assert.All(report, e => Assert.Equal(ReportingReason.ValuesDifferent, e.ErrorReason));
            Assert.All(report, e => Assert.Equal(new object[] { 1f, 1.5f, 2f }, e.ReferenceValueList));
        }

        [Theory]
        [InlineData(false, ReportingReason.MissingInTarget)]
        [InlineData(true, ReportingReason.MissingInReference)]
        public void H3_MissingValueIsReported(bool extraInTarget, ReportingReason expected)
        {
            var one = Sample("one", Pressure(1f, 1f, 1f));
            // Both files hold p, but only "two" also has n of PUMP1 in 1/min.
            var two = Sample("two", Pressure(1f, 1f, 1f), new SampleValue("PUMP1", "n", "1/min", "Revolution", 5f, 5f, 5f));

            // The argument order decides the reason. With "two" as reference, n is missing in the
            // target; swapped, it is missing in the reference.
            var report = extraInTarget ? Compare(one, two) : Compare(two, one);

            var entry = Assert.Single(report);
            Assert.Equal(expected, entry.ErrorReason);
            Assert.Equal("n", entry.ObjectDescription.Identifier);
            Assert.Equal("PUMP1", entry.ObjectDescription.Component);
        }

        [Fact]
        public void L5_UnitManagerConvertsByGroupAndByCategory()
        {
            // The group form takes the values, the unit group, the source unit and the target
            // unit, so 1.5 bar gives 150000 Pa. The category form takes the category first and
            // converts to its display unit, so 300 K minus 273.15 gives 26.85.
            Assert.Equal(150000.0, UnitManager.Convert(new[] { 1.5 }, "Pressure", "bar", "Pa")[0], 6);
            // Temperature_absolute shows °C (UnitCategoriesDictionary.xml)
            Assert.Equal(26.85, UnitManager.Convert("Temperature_absolute", new[] { 300.0 }, "K")[0], 6);
        }

        [Fact]
        public void L5_VizUnitManager_ConvertsArraysAsSingleValues()
        {
            var units = new VizUnitManager();
            // Converting unitless "-" to % leaves 1.5 and 2.0 unchanged. An unknown group gives
            // NaN for each element instead of throwing.
            Assert.Equal(new[] { 1.5, 2.0 }, units.ConvertArray(new[] { 1.5, 2.0 }, "UnitLess", "-", "%"));
            Assert.All(units.ConvertArray(new[] { 1.5 }, "NoSuchGroup", "bar", "Pa"), v => Assert.True(double.IsNaN(v)));
        }

        // 006 list views: a SubList edits its source through the selection mask.
        [Fact]
        public void L6_SubList_RemoveAtShiftsTheMaskBeforeTheSourceDeletes()
        {
            // The mask 1, 4, 6 shows source items 1, 4 and 6. Removing view index 1 deletes source
            // item 4, so the later mask entry 6 must shift down to 5.
            var view = new SubList(new BindingListWithCourier<int>(new[] { 0, 1, 2, 3, 4, 5, 6 }), new[] { 1, 4, 6 });
            view.RemoveAt(1);
            Assert.Equal(new[] { 1, 5 }, view.SelectionMask);
        }

        [Fact]
        public void L6_SubList_AddNewTakesOutTheAppendedItemNotAnEqualOne()
        {
            // AddNew appends a default 0 while an equal 0 already sits at index 1. The source must
            // end up holding both.
            var source = new BindingListWithCourier<int>(new[] { 3, 0, 5 });
            new SubList(source).AddNew();
            Assert.Equal(new[] { 3, 0, 5, 0 }, source);
        }

        [Fact]
        public void L6_SubList_AddsAndInsertsIntoAnEmptyView()
        {
            var source = new BindingListWithCourier<int>(new int[0]);
            // A view built without a mask follows the whole source, including an empty one.
            var view = new SubList(source);
            view.Add(7);
            Assert.Equal(new[] { 7 }, source);
            // Clearing the source outside the view leaves it empty again. Insert at 0 must still
            // work, after which the mask holds the single index 0.
            source.Clear();
            view.Insert(0, 8);
            Assert.Equal(new[] { 8 }, source);
            Assert.Equal(new[] { 0 }, view.SelectionMask);
        }

        [Fact]
        public void L6_SubList_CopyToStartsAtTheArrayIndex()
        {
            var array = new object[6];
            // CopyTo writes the four items into slots 2 to 5 and leaves slots 0 and 1 null.
            new SubList(new BindingListWithCourier<int>(new[] { 1, 2, 3, 4 })).CopyTo(array, 2);
            Assert.Equal(new object[] { null, null, 1, 2, 3, 4 }, array);
        }

        [Fact]
        public void L6_PostponedDictionary_CopyToWritesEveryPairFromTheArrayIndex()
        {
            var dictionary = new PostponedDictionary<string, int> { { "a", 1 } };
            // b is added with a factory that returns 2. CopyTo from slot 1 must write both a and
            // b, leaving slot 0 at its default.
            dictionary.AddDelayed("b", key => 2);
            var array = new KeyValuePair<string, int>[3];
            dictionary.CopyTo(array, 1);
            Assert.Equal(new[] { default, new KeyValuePair<string, int>("a", 1), new KeyValuePair<string, int>("b", 2) }, array);
        }

        [Fact]
        public void L6_SafeBindingList_InsertAtCountAppendsEvenToAnEmptyList()
        {
            var list = new SafeBindingList<int>();
            // Index 0 equals Count of an empty list, and inserting there must act as an append.
            list.Insert(0, 9);
            Assert.Equal(new[] { 9 }, list.Cast<int>());
        }

        /// <summary>
        /// Component "Kühler" of type "Compressor" (icon, tag ALIAS:Fan; static group Outer holding
        /// Inner, each translated; dynamic date D and table array TA) with tag SUBSYSTEM3 over three
        /// iterations: D 2020-01-01..03, TA[0].f[0] = 99 in the first only.
        /// </summary>
        private string CompressorFile()
        {
            var path = Path.Combine(_dir, "compressor.hdmb");
            var doc = new HdmbDocument(HdmbSampleFile.CreateContainer());
            doc.SetFileName(path);
            var names = new Dictionary<string, Dictionary<string, string>>
            {
                ["Outer"] = new Dictionary<string, string> { ["en-US"] = "Outer EN" },
                ["Inner"] = new Dictionary<string, string> { ["en-US"] = "Inner EN" }
            };
            // The resource provider gives en-US names for the groups Outer and Inner, which the
            // loaded file must keep as translations.
            var type = doc.RegisterType("Compressor", new CascadedResourceProvider(CultureInfo.GetCultureInfo("en-US"), names));
            type.Icon = SystemIcons.Application;
            type.RegisterTag("ALIAS:Fan");
            type.StaticValues.RegisterSubGroup("Outer").RegisterSubGroup("Inner");
            type.DynamicValues.RegisterDateValue("D");
            type.DynamicValues.RegisterTableArray("TA", 1, 1).RegisterFloatColumn("f", "-");
            var compressor = doc.CreateComponent("Compressor", "Kühler");
            compressor.RegisterTag("SUBSYSTEM3");
            for (int i = 0; i < 3; i++)
            {
                var iteration = compressor.AddIteration();
                iteration.SetDateValue("D", new DateTime(2020, 1, 1 + i));
                // Only the first iteration sets TA[0].f[0]. Later iterations keep the column's
                // default, which reads back as NaN.
                if (i == 0) iteration.GetTableArray("TA").GetTable(0).SetFloatArrayItem("f", 0, 99f);
            }
            doc.Close();
            // .NET Framework's packaging escapes the part names ("K%C3%BChler"); Mono's keeps "ü".
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Update))
                foreach (var entry in zip.Entries.ToList())
                {
                    // Entries were copied with ToList because the loop deletes and creates
                    // entries. Each entry is buffered in memory, deleted and re-created under the
                    // escaped name. Only files named .rels also get their content rewritten, so
                    // the references inside them match the renamed parts.
                    var bytes = new MemoryStream();
                    using (var stream = entry.Open()) stream.CopyTo(bytes);
                    entry.Delete();
                    var data = entry.Name != ".rels" ? bytes.ToArray() : Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(bytes.ToArray()).Replace("Kühler", "K%C3%BChler"));
                    using (var stream = zip.CreateEntry(entry.FullName.Replace("Kühler", "K%C3%BChler")).Open()) stream.Write(data, 0, data.Length);
                }
            return path;
        }

        [Fact]
        public void L2_LoadKeepsTagsTranslationsAndIconOfAComponentNamedWithAnUmlaut()
        {
            var doc = new HdmbDocument(HdmbSampleFile.CreateContainer());
            var path = CompressorFile();

            // A second load of the same document replaces what the first one read.
            Assert.Equal(0, doc.Load(path));
            // Both loads into the same document return 0.
            Assert.Equal(0, doc.Load(path));
            // The component is looked up under its unescaped name, although the zip parts carry
            // the escaped one.
            var compressor = doc.GetComponentByID("Kühler");
            Assert.True(compressor.HasTag("SUBSYSTEM3"));
            Assert.Equal("Outer EN", compressor.GetStaticVal().GetSubGroup("Outer").GetTranslation(CultureInfo.GetCultureInfo("en-US")));
            Assert.NotNull(doc.GetTypeByID("Compressor").Icon);
        }

        [Fact]
        public void L2_IterationsReadBackDatesTableDefaultsAndSteps()
        {
            var doc = new HdmbDocument(HdmbSampleFile.CreateContainer());
            // Only the document structure is loaded at first. The component is read on request by
            // LoadComponentByID.
            doc.LoadWithoutComponents(CompressorFile());

            var last = doc.LoadComponentByID("Kühler").GetIteration(2);
            // GetIteration is zero-based, so 2 is the third iteration, whose date was built with
            // day 1 + 2.
            Assert.Equal(new DateTime(2020, 1, 3), last.GetDateValue("D"));
            Assert.True(float.IsNaN(last.GetTableArray("TA").GetTable(0).GetFloatArrayItem("f", 0)));
            doc.LoadCompIterationStep("Kühler", 1, 1);
            // The document state must stay Ok after one iteration step is loaded.
            Assert.Equal(HdmbDocumentState.Ok, doc.HdmbState);
        }

        [Fact]
        public void L2_AirNetWithARepeatedRowLoads()
        {
            var path = Path.Combine(_dir, "airnet.hdmb");
            var doc = new HdmbDocument(HdmbSampleFile.CreateContainer());
            doc.SetFileName(path);
            var table = doc.RegisterType(VizTypeComponent.VELLELIO_CompID_AirNet).StaticValues.RegisterTable("Node", 4);
            table.RegisterStringColumn("Component", 8);
            table.RegisterLongColumn("PrevNode", "-");
            table.RegisterLongColumn("NextNode", "-");
            var rows = doc.CreateComponent(VizTypeComponent.VELLELIO_CompID_AirNet, "AIRNET1").GetStaticVal().GetTable("Node");
            // Rows 2 and 3 (zero-based) are identical: C with PrevNode 2 and NextNode 3.
            var components = new[] { "A", "B", "C", "C" };
            for (int i = 0; i < components.Length; i++)
                rows.SetStringArrayItem("Component", i, components[i]);
            rows.SetLongArray("PrevNode", new[] { 1, 2, 2, 2 });
            rows.SetLongArray("NextNode", new[] { 2, 3, 3, 3 });
            doc.Close();

            var airNet = ((VizTypeVellelioCompAirNet)Load(path).GetVizTypeByPathname("AIRNET1")).AirNet;
            // The net must load despite the repeated row, and entry 2 lists B and C as next
            // components.
            Assert.Equal(new[] { "B", "C" }, airNet[2].NextComponents);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void H3_AbsoluteAccuracyBoundsAreInclusive(bool isDouble)
        {
            // The absolute accuracy is 0.5 K. 10 and 10.5 are exact in both float and double, so
            // they differ by exactly 0.5, and this must count as equal.
            var condition = new ComparisonCondition(0.5, "K", null);

            Assert.True(isDouble ? new DoubleValueComparer(condition).Equals(10.0, 10.5) : new FloatValueComparer(condition).Equals(10f, 10.5f));
        }

        [Fact]
        public void H3_TypeToSkipAppliesInAComponentWithConnectorsToSkip()
        {
            var component = new VizTypeComponent("KK", "KK1");
            component.AddNode(new VizTypeString { ID = "Name" });
            var flattener = new VizDocumentFlattener();
            flattener.SetSessionConfiguration(XDocument.Parse(
                "<HdmbComparerSettings><VizTypeNodeComparerSettings ConnectorsToSkip=\"KK:in\" VizTypesToSkip=\"VizTypeString\" /></HdmbComparerSettings>"));

            // The string node of the KK component is skipped even though connector skip rules
            // exist too, so nothing is flattened.
            Assert.Empty(flattener.Flatten(component));
        }

        private void LoadNames(string entries)
        {
            var path = Path.Combine(_dir, "names.xml");
            File.WriteAllText(path, "<dict>" + entries + "</dict>");
            // PublicResources keeps what it loaded across calls, so a later load decides what an
            // earlier one leaves behind.
            PublicResources.LoadDictionary(path);
        }

        [Fact]
        public void L11_ReloadedNamesDropUnitGroupsOfTheEarlierLoad()
        {
            // The first load gives FAN a unit group. The second load, without one, must leave none
            // behind.
            LoadNames("<entry id=\"FAN\" default=\"Fan\" UnitGroup=\"Power\"/>");
            LoadNames("<entry id=\"FAN\" default=\"Fan\"/>");

            Assert.Null(PublicResources.ResolveUnitGroup("FAN"));
        }

        [Theory]
        [InlineData("PU2_PU3_1", "2.Pump 3.Pump[1]")] // a nested component with the same key
        [InlineData("PU_1", "Pump[1]")]                // an index right after the key
        public void L11_AirNetComponentIdsAreTranslated(string id, string expected)
        {
            // C_PU translates to Pump, and in an AirNet id the key is matched without its C_
            // prefix. A trailing _1 becomes [1], and in PU2_PU3 the digits become the prefixes
            // "2." and "3.".
            LoadNames("<entry id=\"C_PU\" default=\"Pump\"/>");

            Assert.Equal(expected, PublicResources.TryTranslateAirNetCompID(id));
        }
    }
}
