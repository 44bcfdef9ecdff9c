/*
 * Test helpers for the generator. Start builds the program's container by running the start-up
 * registration steps in program order with the given command-line arguments, and Completion turns
 * the next AsyncOperationCompleted event into a task. Host writes a model file, plus the folders,
 * files and registry values it refers to, under a fresh temp folder, and puts runtime files into
 * the program folder. Its Dispose removes the registry keys and that temp folder again. Tests in
 * this assembly run one at a time.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Dordanor.Fmu.Common.UiServices;
using FmuGenerator.Events;
using FmuGenerator.Util;
using Microsoft.Win32;
using Prism.Events;
using Unity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FmuGenerator.Tests
{
    /// <summary>
    /// The start-up steps of UnityContainerCreator.Create (whose StartupEventArgs is a WPF type) over
    /// the program's App.config, which is this test assembly's config.
    /// </summary>
    internal static class Program
    {
        public static IUnityContainer Start(params string[] args)
        {
            // Moving the current directory to the assembly folder makes relative paths used by the
            // later steps resolve there.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            var container = UnityContainerCreator.CreateUnityContainer();
            UnityContainerCreator.RegisterLogger(container);
            UnityContainerCreator.RegisterResourceProvider(container);
            // MessageBoxService wraps WPF's MessageBox (absent under Mono): the test double is null.
            container.RegisterFactory<IMessageBoxService>(_ => null);
            UnityContainerCreator.RegisterFmuGenerator(container, args);
            UnityContainerCreator.SetStartUpEventArgsToDataSource(container, args);
            return container;
        }

        public static Task<AsyncOperationCompletedEventArgs> Completion(IUnityContainer container)
        {
            var completion = new TaskCompletionSource<AsyncOperationCompletedEventArgs>();
            // Call this before starting the operation, because only events published after the
            // subscription complete the task. TrySetResult keeps the first result and ignores
            // later ones.
            container.Resolve<IEventAggregator>().GetEvent<AsyncOperationCompleted>().Subscribe(a => completion.TrySetResult(a));
            return completion.Task;
        }
    }

    /// <summary>
    /// A model (.scs) and a stand-in VELLELIO installation of its version: registry keys (Mono's
    /// emulated registry), runtime files, media root, and the host's FMU runtime DLLs and vcredist
    /// files in the program folder.
    /// </summary>
    internal sealed class Host : IDisposable
    {
        public const string Uuid = "{5A0D7C31-8E24-4B6F-9C1A-2E7B3F6D4A18}";
        private const string TypeLibKey = @"Software\Classes\TypeLib\" + Uuid;
        /// <summary>
        /// Each Host gets its own folder, named from a new GUID's 32 hex digits, so two Hosts do
        /// not share files.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "fmugen-" + Guid.NewGuid().ToString("N"));

        private readonly string _mediaKey;

        /// <summary>
        /// version goes into the model's VERSION line and into the registry key path, and
        /// stationaer is written as the model's Stationaer value.
        /// </summary>
        public Host(string version = "131000", int stationaer = 0)
        {
            _mediaKey = @"Software\DORDANOR\VELLELIO\" + version;
            var model = Path.Combine(Root, "model");
            Write(Path.Combine(model, "cfd", "cabin_conv.dat"), "c");
            Write(Path.Combine(model, "cfd", "cabin_diff.dat"), "d");
            Write(Path.Combine(model, "engines", "engine.aem"), "e");
            // The folders named under SCS_DIRECTORIES (cfd, engines) and the files named in the
            // model are the ones written just above, relative to the model folder. In this
            // interpolated string the doubled braces in MEDIUM come out as single braces.
            Write(ModelPath, $@"$ cooling system
VERSION = '{version}'
[SIMULATIONSPARAMETER]
Stationaer = {stationaer}
STARTZEIT = 0
ENDZEIT = 600
ZEITSCHRITT = 0.5
[SCS_DIRECTORIES]
PathDefinedByRoot = 0
CabinCFDs = 'cfd'
HM = 'engines'
[KUEHLSYSTEM]
(REGLER)
ID = 'COM_FanSpeed'
ExportConnector = 1
IST_EINGANG = 1
DEFAULT_VALUE = 1500
EINHEIT = '1/min'
Comment = 'Fan speed'
(REGLER)
ID = 'COM_CoolantTemp'
ExportConnector = 1
IST_EINGANG = 0
DEFAULT_VALUE = 90
EINHEIT = '°C'
(REGLER)
ID = 'COM_Hidden'
ExportConnector = 0
(REGLER)
ID = 'PID_1'
ExportConnector = 1
(SYS_KOMP_KAR)
IsVariableFlowfield = 0
KONVEKTIONSFELD = 'cabin_conv.dat'
DIFFUSIONSFELD = 'cabin_diff.dat'
(PUMPE)
MEDIUM = '{{K:COOLANT:Glysantin50}};50'
[GEMESSENE_MOTOR]
ADV_MODEL = 1
ADV_ENG_FILE = 'engine.aem'
");
            var installation = Path.Combine(Root, "VELLELIO");
            // Each installation file holds its own relative path as its text.
            foreach (var file in new[] { "Program/Vellelio.Engine.dll", "Program/GUI/Vellelio.Gui.dll", "System/Vellelio.System.dll", "System/DB/Vellelio.Db.dll", "Plugin/Vellelio.Plugin.dll" })
                Write(Path.Combine(installation, file), file);
            Write(Path.Combine(Root, "media", "Vellelio", "Coolants", "Glysantin50.dat"), "m");
            // Registry.SetValue creates the keys as needed. The empty value name sets the key's
            // default value, here the type library path under the installation.
            Registry.SetValue(@"HKEY_CURRENT_USER\" + TypeLibKey + @"\1.0\0\win32", "", Path.Combine(installation, "Program", "Vellelio.tlb"));
            // MediaRoot points at the media folder holding the coolant file named at the end of
            // the model's MEDIUM entry.
            Registry.SetValue(@"HKEY_CURRENT_USER\" + _mediaKey + @"\SCS_COMMON", "MediaRoot", Path.Combine(Root, "media"));
            var program = AppDomain.CurrentDomain.BaseDirectory;
            // These files go into the test assembly's own folder under Resources/Fmu, outside
            // Root, so Dispose does not remove them.
            foreach (var file in new[] { "Dll/FMI20/Dordanor.Vellelio.Fmu.131000.x86.dll", "Dll/FMI20/Dordanor.Vellelio.Fmu.131000.x64.dll", "Vcredist/msvcp140.dll", "Vcredist/vcruntime140.dll" })
                Write(Path.Combine(program, "Resources", "Fmu", file), file);
        }

        public string ModelPath => Path.Combine(Root, "model", "Cooler.scs");

        private static void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Code page 1252 writes the model's degree sign as a single byte.
            File.WriteAllText(path, text, Encoding.GetEncoding(1252));
        }

        public void Dispose()
        {
            // Passing false keeps a missing key from throwing, so Dispose also works when a key
            // was never created.
            Registry.CurrentUser.DeleteSubKeyTree(TypeLibKey, false);
            Registry.CurrentUser.DeleteSubKeyTree(_mediaKey, false);
            // Deletes Root together with everything under it.
            Directory.Delete(Root, true);
        }
    }
}
