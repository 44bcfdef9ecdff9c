/*
 * Drives the FMU generator through its dependency container. Program.Start builds the container
 * for the given arguments, commands and services are resolved from it, and Program.Completion
 * gives a task whose result is the completion's event arguments. A Host gives each test a model
 * file and a root folder and is disposed at the end. Tests open the packed .fmu zip and its
 * modelDescription.xml, cancel generation at different stages, and provoke rejected models and a
 * packaging failure. Others check start-up arguments, the folder browse command and the update
 * check. Small private classes implement the user data, folder dialog and update source
 * interfaces, and a synchronization context plays the UI thread.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Dordanor.Fmu.Common;
using Dordanor.Fmu.Common.Exceptions;
using Dordanor.Fmu.Common.UiServices;
using Dordanor.Fmu.ModelDescription;
using Dordanor.Fmu.ModelDescription.ModelDefinition;
using Dordanor.Translation;
using FmuGenerator.Commands;
using FmuGenerator.Events;
using FmuGenerator.Processors;
using FmuGenerator.Update;
using FmuGenerator.ViewModels;
using Ionic.Zip;
using Microsoft.Win32;
using Prism.Events;
using Unity;
using Xunit;

namespace FmuGenerator.Tests
{
    public class FmuGeneratorTests
    {
        /// <summary>What the window's view model hands to GenerateFmuCommand (its defaults for Cooler.scs).</summary>
        private sealed class UserData : IUserDataProvider
        {
            private readonly string _output;
            public UserData(string output) => _output = output;
            /// <summary>
            /// ModelIdentifier Cooler is what the file Cooler.fmu, the Cooler.dll binaries and the
            /// CoSimulation modelIdentifier are checked against below.
            /// </summary>
            public ModelDescriptionMetaData GetModelDescriptionMetaData() => new ModelDescriptionMetaData
                { ModelIdentifier = "Cooler", FmuName = "Cooler", Author = "Tester", Version = "1.0", FmuDescription = "Test" };
            public string GetOutputDirectoryPath() => _output;
            /// <summary>
            /// Icon and documentation are taken from Resources/Fmu under the current directory.
            /// They appear in the package as model.png and documentation/index.html.
            /// </summary>
            public string GetIconFilePath() => Path.Combine(Directory.GetCurrentDirectory(), "Resources", "Fmu", "model.png");
            public string GetHelpDirectoryPath() => Path.Combine(Directory.GetCurrentDirectory(), "Resources", "Fmu", "documentation");
            public string GetRequestedFmiStandard() => "FMI20";
        }

        /// <summary>
        /// Completion is obtained before Execute starts the operation. The wait is capped at 60 s,
        /// so a lost race against the delay fails the test instead of hanging it.
        /// </summary>
        private static async Task<AsyncOperationCompletedEventArgs> Generate(Host host, IUnityContainer container)
        {
            var completion = Program.Completion(container);
            // The output folder is the model's own folder, which is where Cooler.fmu is looked
            // for.
            container.Resolve<GenerateFmuCommand>().Execute(new UserData(Path.GetDirectoryName(host.ModelPath)));
            Assert.Same(completion, await Task.WhenAny(completion, Task.Delay(60000)));
            return completion.Result;
        }

        [Fact]
        public async Task F3_GenerateFmu_PacksModelDescriptionAndDependencies()
        {
            using (var host = new Host())
            {
                var container = Program.Start(host.ModelPath);
                var result = await Generate(host, container);
                Assert.Null(result.Error);
                Assert.False(result.Cancelled);

                var fmu = Path.Combine(Path.GetDirectoryName(host.ModelPath), "Cooler.fmu");
                using (var zip = ZipFile.Read(fmu))
                {
                    // Leading dots and slashes are trimmed, so "./sources/" and "/sources/" both
                    // compare as "sources/".
                    var names = zip.EntryFileNames.Select(n => n.TrimStart('.', '/')).ToList();
                    foreach (var entry in new[] { "sources/", "model.png", "documentation/index.html", "modelDescription.xml",
                                 "resources/CoolingSystems/Cooler.scs", "binaries/win32/Cooler.dll", "binaries/win64/Cooler.dll",
                                 "resources/Components/engine.aem", "resources/CabinCFDs/cabin_conv.dat", "resources/CabinCFDs/cabin_diff.dat",
                                 "resources/Media/Glysantin50.dat", "binaries/vellelio/msvcp140.dll", "binaries/vellelio/vcruntime140.dll" })
                        Assert.Contains(entry, names);
                    // Runtime DLLs only need to sit somewhere under binaries/, in any subfolder.
                    foreach (var runtimeFile in new[] { "Vellelio.Engine.dll", "Vellelio.Gui.dll", "Vellelio.System.dll", "Vellelio.Db.dll", "Vellelio.Plugin.dll" })
                        Assert.Contains(names, n => n.StartsWith("binaries/") && n.EndsWith(runtimeFile));

                    // The packed model differs from the source. It contains PathDefinedByRoot and
                    // no longer names CabinCFDs, whose files are packed under resources/CabinCFDs.
                    var scs = new StreamReader(zip.Entries.Single(e => e.FileName.EndsWith("Cooler.scs")).OpenReader()).ReadToEnd();
                    Assert.Contains("PathDefinedByRoot", scs);
                    Assert.DoesNotContain("CabinCFDs", scs);

                    var description = XDocument.Load(zip.Entries.Single(e => e.FileName.EndsWith("modelDescription.xml")).OpenReader()).Root;
                    Assert.Equal("fmiModelDescription", description.Name.LocalName);
                    Assert.Equal("{6C3E9F2A-4B1D-4E57-9A0C-3D2F8B7E1A50}", (string)description.Attribute("guid"));
                    // generationDateAndTime is written in UTC with a Z suffix and must fall within
                    // the last five minutes.
                    Assert.InRange(DateTime.ParseExact((string)description.Attribute("generationDateAndTime"), "yyyy-MM-dd'T'HH:mm:ss'Z'",
                        CultureInfo.InvariantCulture), DateTime.UtcNow.AddMinutes(-5), DateTime.UtcNow);
                    Assert.Equal("Cooler", (string)description.Element("CoSimulation").Attribute("modelIdentifier"));
                    var experiment = description.Element("DefaultExperiment");
                    // The attributes are compared as strings, so 600 and 0.5 must be written
                    // without extra digits.
                    Assert.Equal(new[] { "0", "600", "0.5" }, new[] { "startTime", "stopTime", "stepSize" }.Select(a => (string)experiment.Attribute(a)));
                    var variables = description.Element("ModelVariables").Elements("ScalarVariable").ToList();
                    // Each variable is joined as name|causality|valueReference|start|unit. One is
                    // an input for fan speed and one an output for coolant temperature, with
                    // references 1 and 2.
                    Assert.Equal(new[] { "COM_FanSpeed|input|1|1500|1/min", "COM_CoolantTemp|output|2|90|degC" },
                        variables.Select(v => string.Join("|", (string)v.Attribute("name"), (string)v.Attribute("causality"),
                            (string)v.Attribute("valueReference"), (string)v.Element("Real").Attribute("start"), (string)v.Element("Real").Attribute("unit"))));
                    // Following FMI, the Unknown index is the output's 1-based position in the
                    // ModelVariables list, here the second variable.
                    Assert.Equal("2", (string)description.Element("ModelStructure").Element("Outputs").Element("Unknown").Attribute("index"));
                    var celsius = description.Element("UnitDefinitions").Elements("Unit").Single(u => (string)u.Attribute("name") == "degC");
                    // degC is declared against its base unit with offset 273.15, the FMI way of
                    // expressing Celsius from kelvin.
                    Assert.Equal("273.15", (string)celsius.Element("BaseUnit").Attribute("offset"));
                }
            }
        }

        /// <summary>A measured engine that is not advanced, and two advanced engines naming one file.</summary>
        [Theory]
        [InlineData("ADV_MODEL = 1", "")]
        [InlineData("[GEMESSENE_MOTOR]", "[GEMESSENE_MOTOR]\nADV_MODEL = 1\nADV_ENG_FILE = 'engine.aem'\n[GEMESSENE_MOTOR]")]
        public async Task F3_GenerateFmu_AcceptsEngineBlocks(string text, string replacement)
        {
            using (var host = new Host())
            {
                // The model is read and written in code page 1252 so its non-ASCII text survives
                // the edit.
                var encoding = Encoding.GetEncoding(1252);
                // The first case removes ADV_MODEL = 1. In the second, each engine header turns
                // into an advanced block naming engine.aem, followed by the original header and
                // its content.
                File.WriteAllText(host.ModelPath, File.ReadAllText(host.ModelPath, encoding).Replace(text, replacement), encoding);
                Assert.Null((await Generate(host, Program.Start(host.ModelPath))).Error);
            }
        }

        [Fact]
        public async Task F3_PathResetter_CopiesModelWithoutDirectoryGroup()
        {
            using (var host = new Host())
            {
                // A model with only a VERSION line has no directory group, so the copy must equal
                // the input text.
                File.WriteAllText(host.ModelPath, "VERSION = '131000'\n");
                var target = new FileBasedData { FileName = Path.Combine(host.Root, "temporary.scs") };
                await new CoolingSystemPathResetter().ProcessAsync(new FileBasedData { FileName = host.ModelPath }, target);
                Assert.Equal("VERSION = '131000'\n", File.ReadAllText(target.FileName));
            }
        }

        [Fact]
        public async Task F4_Cancel_StopsGenerationBeforePackaging()
        {
            using (var host = new Host())
            {
                var container = Program.Start(host.ModelPath);
                var completion = Program.Completion(container);
                // Cancel is requested from the started event, so it arrives while generation is
                // already running.
                container.Resolve<IEventAggregator>().GetEvent<AsyncOperationStarted>()
                    .Subscribe(_ => container.Resolve<CancelFmuGenerationCommand>().Execute(null));
                var data = new UserData(Path.GetDirectoryName(host.ModelPath));
                await container.Resolve<IAsyncFmuWriter>().CreateFmuAsync(data.GetModelDescriptionMetaData(), data.GetIconFilePath(),
                    data.GetHelpDirectoryPath(), data.GetOutputDirectoryPath(), "FMI20");
                Assert.True(completion.Result.Cancelled);
                // The one-second wait gives any late packaging step time to run before checking
                // that no .fmu appeared.
                await Task.Delay(1000);
                Assert.False(File.Exists(Path.Combine(data.GetOutputDirectoryPath(), "Cooler.fmu")));
            }
        }

        [Fact]
        public async Task F4_CancelledStages_LeaveTheirTargetsAndCompleteOnce()
        {
            using (var host = new Host())
            {
                var source = new FileBasedData { FileName = host.ModelPath };
                var target = new FileBasedData { FileName = Path.Combine(host.Root, "target") };
                // The target holds "old" so the test can show that cancelled stages leave it
                // untouched.
                File.WriteAllText(target.FileName, "old");
                var completions = 0;
                var resetter = new CoolingSystemPathResetter();
                var generator = Program.Start(host.ModelPath).Resolve<IModelDescriptionFileGeneratorAsync>();
                resetter.AsyncCompleted += (s, a) => completions++;
                generator.AsyncCompleted += (s, a) => completions++;
                // Both stages are cancelled before they start. Each must still raise
                // AsyncCompleted exactly once, hence the expected count of 2.
                resetter.Cancel();
                generator.Cancel();

                await Assert.ThrowsAsync<OperationCanceledException>(() => resetter.ProcessAsync(source, target));
                var data = new UserData(host.Root);
                await Assert.ThrowsAsync<OperationCanceledException>(() => generator.CreateAsync("FMI20", data.GetModelDescriptionMetaData(), source, target));
                Assert.Equal("old", File.ReadAllText(target.FileName));
                Assert.Equal(2, completions);
            }
        }

        [Theory]
        [InlineData("131000", 1, typeof(FmuInvalidSimulationModelException), "ErrorSteadyStateScsFilesNotSupported")]
        [InlineData("990000", 0, typeof(FmuVersionNotSupportedException), "ErrorScsFileVersionIsNotSupported")]
        public async Task F5_RejectedModel_EndsWithItsError(string version, int stationaer, Type error, string translationKey)
        {
            // Host writes the model with the given version and stationaer value. 131000 with 1 is
            // expected to be rejected as steady-state, and 990000 as an unsupported version.
            using (var host = new Host(version, stationaer))
            {
                var container = Program.Start(host.ModelPath);
                var result = await Generate(host, container);
                // A rejected model ends as cancelled, with the exception in Error.
                Assert.True(result.Cancelled);
                // AsyncOperationErrorReporter (not loadable under Mono: its Parent is a WPF Window)
                // reports the first inner exception with this translation.
                var exception = (result.Error as AggregateException)?.InnerExceptions.First() ?? result.Error;
                // The error may come wrapped in an AggregateException, in which case its first
                // inner exception is the one checked.
                Assert.IsType(error, exception);
                // The key must resolve to non-empty text in the container's resource provider.
                Assert.NotEmpty(container.Resolve<ILocalizedResourceProvider>().GetTranslation(translationKey));
            }
        }

        /// <summary>A UI thread's context: posted work runs with this context current, marked as inside it.</summary>
        private sealed class UiContext : SynchronizationContext
        {
            /// <summary>
            /// ThreadStatic makes this true only on the pool thread while a posted callback runs. A
            /// handler reading it learns whether it was called through this context.
            /// </summary>
            [ThreadStatic] public static bool Inside;
            /// <summary>
            /// Post runs the work on the thread pool and makes this context current there. Awaits
            /// inside the callback therefore post back through it as well.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => ThreadPool.QueueUserWorkItem(_ =>
            {
                SetSynchronizationContext(this);
                Inside = true;
                try { d(state); } finally { Inside = false; }
            });
        }

        /// <summary>
        /// A zip failure (output folder gone) is reported from the packager's worker thread; the
        /// completion, whose subscriber shows a message over the window, must come on the starting context.
        /// </summary>
        [Fact]
        public async Task F5_PackagingFailure_CompletesOnTheStartingContext()
        {
            using (var host = new Host())
            {
                var container = Program.Start(host.ModelPath);
                var onContext = new TaskCompletionSource<bool>();
                container.Resolve<IEventAggregator>().GetEvent<AsyncOperationCompleted>()
                    .Subscribe(a => onContext.TrySetResult(a.Cancelled && a.Error != null && UiContext.Inside));
                var previous = SynchronizationContext.Current;
                // The context is current only while Execute runs, so whatever the command captures
                // at its start is this context. It is restored in finally.
                SynchronizationContext.SetSynchronizationContext(new UiContext());
                try
                {
                    // The output folder does not exist, so packaging fails on its worker thread.
                    container.Resolve<GenerateFmuCommand>().Execute(new UserData(Path.Combine(host.Root, "gone")));
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(previous);
                }
                Assert.Same(onContext.Task, await Task.WhenAny(onContext.Task, Task.Delay(60000)));
                Assert.True(onContext.Task.Result);
            }
        }

        [Fact]
        public void F5_VersionFormatter_FormatsDottedVersion()
        {
            // The dotted version 15.2.001 formats as 15.2SR1: the third part 001 becomes SR1.
            Assert.Equal("15.2SR1", string.Format(new VellelioVersionFormatter(), "{0}", "15.2.001"));
        }

        [Fact]
        public void F1_FirstRun_RecordsProgramPathInRegistry()
        {
            // The setting holds the full key path under HKEY_CURRENT_USER, so that prefix is cut
            // off for DeleteSubKeyTree. The false argument means a missing key raises no error.
            var key = ConfigurationManager.AppSettings["ApplicationRegistryKey"];
            Registry.CurrentUser.DeleteSubKeyTree(key.Substring(@"HKEY_CURRENT_USER\".Length), false);
            // The first-run argument makes Start record the root app directory joined with this
            // AppDomain's name, and it gives no model.
            var container = Program.Start("--squirrel-firstrun");
            var value = Registry.GetValue(key, ConfigurationManager.AppSettings["ApplicationRegistryValue"], null);
            Assert.Equal(Path.Combine(container.Resolve<IUpdateService>().RootAppDirectory, AppDomain.CurrentDomain.FriendlyName), value);
            Assert.Equal("", container.Resolve<IDataSource>().FileName);
        }

        [Theory]
        [InlineData("/models/Cooler.scs", "/models/Cooler.scs")]
        [InlineData("--squirrel-install", "")]
        public void F1_FirstArgument_IsTheModel(string argument, string model)
        {
            // A plain first argument is taken as the model path, while the install argument gives
            // an empty file name.
            Assert.Equal(model, Program.Start(argument).Resolve<IDataSource>().FileName);
        }

        /// <summary>The folder dialog, answering OK with a chosen folder.</summary>
        private sealed class FolderDialog : IFolderBrowserDialogService
        {
            /// <summary>
            /// Only SelectedPath and the OK answer are used. The other members do nothing.
            /// </summary>
            public bool ShowNewFolderButton { get; set; }
            public string SelectedPath { get; set; }
            public Environment.SpecialFolder RootFolder { get; set; }
            public string Description { get; set; }
            public event EventHandler HelpRequest { add { } remove { } }
            public void Reset() { }
            public object Tag { get; set; }
            public System.Windows.Forms.DialogResult ShowDialog() => System.Windows.Forms.DialogResult.OK;
            public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner) => ShowDialog();
        }

        /// <summary>
        /// The view model (not constructible under Mono: UserPrincipal) sets the property the
        /// selection names; the browse buttons pass that name as their parameter.
        /// </summary>
        [Fact]
        public void F2_BrowseFolder_PublishesSelectionForNamedProperty()
        {
            var container = Program.Start();
            // This registration, made after Start, replaces the container's dialog for the command
            // resolved next.
            container.RegisterInstance<IFolderBrowserDialogService>(new FolderDialog { SelectedPath = "/models/out" });
            FileOrFolderSelectionCompletedEventArgs selection = null;
            container.Resolve<IEventAggregator>().GetEvent<FileOrFolderSelectionCompleted>().Subscribe(a => selection = a);
            // The parameter names the target property, and the selection event carries it back
            // with the chosen path.
            container.Resolve<BrowseFolderCommand>().Execute("OutputDirectoryPath");
            Assert.Equal("/models/out|OutputDirectoryPath", selection.FileOrFolderName + "|" + selection.Target);
        }

        private sealed class ReleaseFolder : IUpdateSource
        {
            public string ConnectionString { get; set; }
            public string PackageId => ConfigurationManager.AppSettings["PackageId"];
        }

        [Fact]
        public async Task F6_CheckForUpdates_ReportsNewerRelease()
        {
            var folder = Path.Combine(Path.GetTempPath(), "fmugen-releases-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The release list holds one full package of version 99.0.0, which the check is
                // expected to find newer.
                File.WriteAllText(Path.Combine(folder, "RELEASES"), "0000000000000000000000000000000000000000 FmuGenerator-99.0.0-full.nupkg 1\n");
                var container = Program.Start();
                // The update source points at the temporary folder, so the check reads the list
                // written above.
                container.RegisterInstance<IUpdateSource>(new ReleaseFolder { ConnectionString = folder });
                var update = container.Resolve<IFmuGeneratorUpdateViewModel>();
                var done = new TaskCompletionSource<bool>();
                container.Resolve<IEventAggregator>().GetEvent<CheckForUpdatesCompleted>().Subscribe(_ => done.TrySetResult(true));
                // As App.Application_Startup starts it.
                update.CheckForUpdatesCommand.Execute(null);
                // The wait is capped at 60 s, as in the other asynchronous tests.
                Assert.Same(done.Task, await Task.WhenAny(done.Task, Task.Delay(60000)));
                Assert.True(update.UpdateAvailable);
                Assert.Contains("99.0.0", update.UpdateAvailableToolTip);
            }
            finally
            {
                // The release folder is removed even when an assertion fails.
                Directory.Delete(folder, true);
            }
        }
    }
}
