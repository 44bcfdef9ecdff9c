/*
 * Runs the comparer program's features through its real container. Each test writes small HDMB
 * files into a folder of its own and starts the container with rf: and cf: arguments naming the
 * reference and comparative files. It then executes commands or sets view model properties and
 * checks the events, reports and view model state that follow. Next is the common wait: it
 * subscribes to one event type, runs an action and returns the first payload published, failing
 * after a minute. The update tests build a local release folder with one package and a RELEASES
 * line and point the update service at it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Dordanor.ApplicationUpdateService.Configuration;
using DORDANOR.VELLELIO.Lab.DataTypes;
using Engine.Tests;
using HdmbComparer.Commands;
using HdmbComparer.Comparison;
using HdmbComparer.Configuration;
using HdmbComparer.Events;
using HdmbComparer.Exceptions;
using HdmbComparer.UIServices;
using HdmbComparer.Util;
using HdmbComparer.ViewModels;
using Prism.Events;
using Unity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HdmbComparer.Tests
{
    /// <summary>
    /// Each test starts the program's container the way App.Application_Startup does, from the
    /// program's own App.config (linked as this assembly's config), translations and settings files.
    /// Parts whose code calls WPF (message boxes, dialogs, windows) are not run here: no class
    /// implementing IMessageBoxService (its members take WPF types) loads under Mono, so the tests
    /// that resolve its users register none (null) in its place.
    /// </summary>
    public class HdmbComparerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder. The
        /// constructor creates it, and Dispose deletes it with its contents.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "HdmbComparerTests_" + Guid.NewGuid().ToString("N"));

        public HdmbComparerTests() => Directory.CreateDirectory(_dir);

        public void Dispose() => Directory.Delete(_dir, true);

        private static IUnityContainer Create(params string[] args) => UnityContainerCreator.CreateWithArguments(args);

        /// <summary>Runs the action and returns the payload of the next event of type TEvent.</summary>
        private static T Next<TEvent, T>(IUnityContainer container, Action action) where TEvent : PubSubEvent<T>, new()
        {
            var received = new TaskCompletionSource<T>();
            // Subscribing before the action also catches events published synchronously inside it,
            // and TrySetResult keeps only the first payload.
            container.Resolve<IEventAggregator>().GetEvent<TEvent>().Subscribe(args => received.TrySetResult(args));
            action();
            // Waits at most one minute, so an event that never comes fails with its type name
            // instead of hanging the run.
            Assert.True(received.Task.Wait(TimeSpan.FromMinutes(1)), typeof(TEvent).Name + " not published");
            return received.Task.Result;
        }

        private string Hdmb(string name, float value, bool isTransient = true, bool isLong = false)
        {
            var path = Path.Combine(_dir, name + ".hdmb");
            // Writes one value series over the time axis 0, 1, 2 whose middle point is value. The
            // outer points are 1 and 2 in every file, so two files differ only at index 1.
            HdmbSampleFile.Write(path, isTransient, new[] { 0f, 1f, 2f }, new[] { new SampleValue("PUMP1", "p", "bar", "Pressure", 1f, value, 2f) { IsLong = isLong } });
            return path;
        }

        /// <summary>
        /// Reference and comparative differ only in the middle value: 1.5 against 1.6, or 1 against
        /// 2 when the values are long.
        /// </summary>
        private IUnityContainer CreateForComparison(bool isTransient = true, bool isLong = false)
            => Create("rf:" + Hdmb("reference", isLong ? 1f : 1.5f, isTransient, isLong), "cf:" + Hdmb("comparative", isLong ? 2f : 1.6f, isTransient, isLong));

        /// <summary>
        /// Runs the comparison command and returns the report carried by the success event. If the
        /// comparison fails, no success event comes and Next fails after its timeout.
        /// </summary>
        private static System.Collections.Generic.IList<ReportEntry> Compare(IUnityContainer container)
            => Next<ComparisonSuccessfullyCompleted, ComparisonSuccessfullyCompletedEventArgs>(container,
                () => container.Resolve<RunComparisonCommand>().Execute(null)).ComparisonReport;

        [Fact]
        public void H1_StartArgumentsFillTheDataSourcesAndTheSettingsAreLoaded()
        {
            // The prefix is matched without regard to case (RF: and cf:), and the rest of each
            // argument is kept verbatim, in Windows or Unix style.
            var container = Create("RF:C:\\data\\reference.hdmb", "cf:/data/comparative.hdmb");

            var dataSources = container.Resolve<RunComparisonCommand>().DataSourcesProvider;
            Assert.Equal("C:\\data\\reference.hdmb", dataSources.ReferenceFilePath);
            Assert.Equal("/data/comparative.hdmb", dataSources.ComparativeFilePath);
            // The command holds the same provider instance that the container hands out.
            Assert.Same(dataSources, container.Resolve<IDataSourcesProvider>());
            Assert.Equal("default", container.Resolve<IComparerSettingsProvider>().GetCurrentHdmbComparerSettings().AccuracySettings[0].UnitCategory);
            // Naming the reference file twice throws, even when the two prefixes differ in case.
            Assert.Throws<InvalidOperationException>(() => Create("rf:a.hdmb", "RF:b.hdmb"));
        }

        [Theory]
        [InlineData(true, false, "Time", "Time [s]", "ComparativeValues,MinimumReferenceValues,MaximumReferenceValues")]
        [InlineData(false, false, "Operating point", "Operating point", "ReferenceValues,ComparativeValues")]
        [InlineData(true, true, "Time", "Time [s]", "ComparativeValues,MinimumReferenceValues,MaximumReferenceValues")]
        public void H3_to_H7_ComparisonReportsTheDifferenceAndTheSelectedEntryFillsTheDetailViews(bool isTransient, bool isLong, string firstColumn, string axisTitle, string series)
        {
            var container = CreateForComparison(isTransient, isLong);
            var progress = container.Resolve<IProgressViewModel>();

            var report = Compare(container);

            var entry = Assert.Single(report);
            Assert.Equal(ReportingReason.ValuesDifferent, entry.ErrorReason);
            Assert.Equal("p", entry.ObjectDescription.Identifier);
            Assert.False(progress.IsBusy);
            // After the run the progress view model is no longer busy, but it keeps the last step
            // shown: 90 with "Creating report...".
            Assert.Equal((90, "Creating report..."), (progress.ProgressValue, progress.BusyContent));

            // The null message box service is registered only now, just before the detail view
            // models are resolved.
            container.RegisterFactory<IMessageBoxService>(_ => null);
            var table = container.Resolve<IComparisonDetailTableViewModel>();
            var chart = container.Resolve<IComparisonDetailChartViewModel>();
            var accuracy = container.Resolve<IComparisonDetailAccuracyViewModel>();
            // Setting the selection on the comparison view model is what fills the three detail
            // view models resolved just before.
            container.Resolve<IComparisonViewModel>().SelectedReportEntry = entry;

            // Points 0 and 2 hold the same values in both files, and only point 1 differs.
            Assert.Equal(new[] { true, false, true }, table.DataPoints.Select(point => point.IsEqual));
            Assert.Equal(firstColumn, table.FirstColumnName);
            // Transient data plots the comparative values between a minimum and a maximum
            // reference band. Steady-state data plots the reference and comparative values
            // themselves.
            Assert.Equal(series, string.Join(",", chart.DataSeries.Select(s => s.SeriesName)));
            // Y at point 1 is the comparative middle value. It is compared to five decimal places
            // because 1.6 was stored as a float and reads back as about 1.60000002.
            Assert.Equal(isLong ? 2 : 1.6, chart.DataSeries.Single(s => s.SeriesName == "ComparativeValues").Points[1].Y, 5);
            Assert.Equal(axisTitle, chart.HorizontalAxisTitle);
            // Long values are compared exactly: no accuracy, and both band curves lie on the reference values.
            Assert.Equal(isLong ? (null, null) : ((bool?)false, (double?)0.001), (accuracy.IsAbsoluteAccuracy, accuracy.Accuracy));
            // Skip(1) passes over ComparativeValues, the first series, leaving the two bands, each
            // equal to the reference values 1, 1, 2.
            if (isLong)
                Assert.All(chart.DataSeries.Skip(1), band => Assert.Equal(new[] { 1.0, 1.0, 2.0 }, band.Points.Select(point => point.Y)));
        }

        [Fact]
        public void H3_TimeAxisOfTheReferenceIsUsedWhenTheComparativeFileHasNone()
        {
            // Only the comparative file is steady-state, so it has no time axis of its own.
            var container = Create("rf:" + Hdmb("reference", 1.5f), "cf:" + Hdmb("comparative", 1.6f, isTransient: false));

            Assert.Equal(new[] { 0f, 1f, 2f }, Compare(container).Single(entry => entry.ObjectDescription.Identifier == "p").TimeLine);
        }

        /// <summary>Runs what is sent to it at once, noting that it runs inside Send (as a UI thread's context would).</summary>
        private sealed class RecordingContext : SynchronizationContext
        {
            /// <summary>
            /// The flag is set only while Send runs the callback. Post is not overridden, so
            /// callbacks posted through the base class run elsewhere and see false.
            /// </summary>
            public bool InSend;

            public override void Send(SendOrPostCallback callback, object state)
            {
                InSend = true;
                callback(state);
                InSend = false;
            }
        }

        [Fact]
        public void H3_CompletionIsSentThroughTheCallersSynchronizationContext()
        {
            var container = CreateForComparison();
            var dataSources = container.Resolve<IDataSourcesProvider>();
            var context = new RecordingContext();
            var inSend = new System.Collections.Generic.List<bool>();
            var events = container.Resolve<IEventAggregator>();
            // Prism handlers run on the publishing thread by default, so each handler records
            // whether its event was published from inside Send.
            events.GetEvent<AsyncOperationCompleted>().Subscribe(_ => inSend.Add(context.InSend));
            events.GetEvent<ComparisonSuccessfullyCompleted>().Subscribe(_ => inSend.Add(context.InSend));

            // The context is installed only around the CompareAsync call and then restored. The
            // comparer therefore has to capture it at call time for the completion to reach it.
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            Task comparison;
            try
            {
                comparison = container.Resolve<IAsyncHdmbFileComparer>().CompareAsync(dataSources.ReferenceFilePath, dataSources.ComparativeFilePath);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            Assert.True(comparison.Wait(TimeSpan.FromMinutes(1)));
            // Both events were raised through Send, so the list holds true for each of them.
            Assert.Equal(new[] { true, true }, inSend);
        }

        [Fact]
        public void H3_H8_AccuracyEditedInTheSettingsIsAppliedToTheNextComparison()
        {
            var container = CreateForComparison();
            // Raising the pressure category's accuracy to 10 in the settings view model, without
            // saving, makes the 1.5 against 1.6 difference acceptable. The next comparison then
            // reports nothing.
            container.Resolve<IComparerSettingsViewModel>().ComparerAccuracySettings.Single(s => s.UnitCategory == "Pressure").Accuracy = 10;

            Assert.Empty(Compare(container));
        }

        [Fact]
        public void H8_AccuracySettingsAreSavedLoadedAndRestoredToFactoryDefaults()
        {
            var container = Create();
            var settingsFile = Path.Combine(_dir, "settings.xml");
            // The working copy lives in the test folder, so saving does not change the
            // ComparerSettings.xml next to the tests.
            File.Copy("ComparerSettings.xml", settingsFile);
            // The settings path is set before the view model is resolved, so the commands below
            // write to the copy.
            container.Resolve<IConfigurationService>().SetConfigurationValue("ComparerSettingsFilePath", settingsFile);
            var settings = container.Resolve<IComparerSettingsViewModel>();
            settings.LoadEmbeddedComparerSettingsCommand.Execute(null);

            // Edits the second entry, saves, then loads again. The edited values come back, and
            // the provider's document writes accuracy 5 as "5".
            settings.ComparerAccuracySettings[1].Accuracy = 5;
            settings.ComparerAccuracySettings[1].SelectedUnit = "bar";
            settings.SaveComparerSettingsCommand.Execute(null);
            settings.LoadEmbeddedComparerSettingsCommand.Execute(null);

            Assert.Equal((5d, "bar"), (settings.ComparerAccuracySettings[1].Accuracy, settings.ComparerAccuracySettings[1].SelectedUnit));
            var document = container.Resolve<IComparerSettingsProvider>().GetCurrentHdmbComparerSettingsAsDocument();
            Assert.Equal("5", document.Root.Element("ComparerAccuracySettings").Elements().ElementAt(1).Attribute("Accuracy").Value);

            // Restoring defaults resets the second entry to 0.001 % and rewrites the settings file
            // so that it is identical to FactoryDefaults.xml.
            settings.RestoreDefaultConfigurationCommand.Execute(null);
            Assert.Equal((0.001, "%"), (settings.ComparerAccuracySettings[1].Accuracy, settings.ComparerAccuracySettings[1].SelectedUnit));
            Assert.Equal(File.ReadAllText("FactoryDefaults.xml"), File.ReadAllText(settingsFile));
        }

        /// <summary>
        /// A release folder offering name 2.0.0, and name 1.0.0 installed in its application root
        /// (deleted by the caller). A wrong checksum in the RELEASES list makes the package invalid.
        /// </summary>
        private IUnityContainer UpdateContainer(string name, string root, bool wrongChecksum = false)
        {
            // Directory.CreateDirectory returns the existing folder if it is already there.
            var releases = Directory.CreateDirectory(Path.Combine(_dir, "releases")).FullName;
            // The package name carries the application name and version 2.0.0. Its single entry,
            // HdmbComparer.exe, holds the text the install test looks for.
            var package = Path.Combine(releases, name + "-2.0.0-full.nupkg");
            using (var zip = ZipFile.Open(package, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("HdmbComparer.exe").Open()))
                writer.Write("new version");
            // A RELEASES line is the package's SHA-1 as 40 hex digits without dashes, then its
            // file name, then its size in bytes. When wrongChecksum is set, forty zeros take the
            // hash's place.
            using (var stream = File.OpenRead(package))
            using (var sha1 = SHA1.Create())
                File.WriteAllText(Path.Combine(releases, "RELEASES"),
                    $"{(wrongChecksum ? new string('0', 40) : BitConverter.ToString(sha1.ComputeHash(stream)).Replace("-", ""))} {Path.GetFileName(package)} {stream.Length}\n");
            // An app-1.0.0 folder under the root makes 1.0.0 the installed version.
            Directory.CreateDirectory(Path.Combine(root, "app-1.0.0"));
            // No command-line arguments are passed. The update manager type is loaded by its
            // assembly-qualified name and pointed at the release folder under the unique
            // application name.
            return UnityContainerCreator.CreateWithArguments(new string[0], null, new UpdateServiceSettings
            {
                UpdateManagerType = Type.GetType("Dordanor.ApplicationUpdateService.UpdateManager.Squirrel.SquirrelUpdateManagerWrapper, Dordanor.ApplicationUpdateService"),
                SquirrelSettings = new SquirrelSettings { ConnectionString = releases, ApplicationName = name }
            });
        }

        /// <summary>
        /// The application root lies under the user's local application data, named after the
        /// test's unique name.
        /// </summary>
        private static string AppRoot(string name) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), name);

        [Fact]
        public void H9_UpdateInTheReleaseFolderIsOfferedInstalledAndThenNoLongerOffered()
        {
            var name = "HdmbComparerTest" + Guid.NewGuid().ToString("N");
            var root = AppRoot(name);
            try
            {
                var container = UpdateContainer(name, root);
                // The update view model uses the message box service, so null is registered before
                // it is resolved.
                container.RegisterFactory<IMessageBoxService>(_ => null);
                var update = container.Resolve<IHdmbComparerUpdateViewModel>();

                Next<CheckForUpdatesCompleted, CheckForUpdatesCompletedEventArgs>(container, () => update.CheckForUpdatesCommand.Execute(null));
                Assert.True(update.UpdateAvailable);
                Assert.Equal("Installed version: 1.0.0.0. Version 2.0.0.0 is available, click to install.", update.UpdateAvailableToolTip);

                // The view model answers a finished update with a restart prompt (a message box).
                ((IDisposable)update).Dispose();
                // The install is awaited through AsyncOperationCompleted. Success means no error
                // and the package's exe unpacked into an app-2.0.0 folder.
                var installed = Next<AsyncOperationCompleted, AsyncCompletedEventArgs>(container, () => update.UpdateApplicationCommand.Execute(null));
                Assert.Null(installed.Error);
                Assert.Equal("new version", File.ReadAllText(Path.Combine(root, "app-2.0.0", "HdmbComparer.exe")));

                // Once 2.0.0 is installed, the same view model no longer reports an update from
                // the release folder.
                var secondCheck = Next<CheckForUpdatesCompleted, CheckForUpdatesCompletedEventArgs>(container, () => update.CheckForUpdatesCommand.Execute(null));
                Assert.False(secondCheck.UpdateAvailable);
            }
            finally
            {
                // Deletes the installed application folders even when an assertion has failed.
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void H9_H11_FailedUpdateIsReportedAsFailureForTheErrorReporter()
        {
            var name = "HdmbComparerTest" + Guid.NewGuid().ToString("N");
            var root = AppRoot(name);
            try
            {
                // The zero checksum does not match the package, so the install fails.
                var container = UpdateContainer(name, root, wrongChecksum: true);

                // UpdateApplicationCommand is resolved directly, without going through the view
                // model.
                var completed = Next<AsyncOperationCompleted, AsyncCompletedEventArgs>(container, () => container.Resolve<UpdateApplicationCommand>().Execute(null));

                // Failure arrives as a cancelled completion carrying
                // UpdateApplicationFailedException as its error.
                Assert.True(completed.Cancelled);
                Assert.IsType<UpdateApplicationFailedException>(completed.Error);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void H11_FailedComparisonIsReportedAsFailureForTheErrorReporter()
        {
            var missing = Path.Combine(_dir, "missing.hdmb");
            // Both arguments name a file that is never written, so the comparison can read
            // neither.
            var container = Create("rf:" + missing, "cf:" + missing);

            var completed = Next<AsyncOperationCompleted, AsyncCompletedEventArgs>(container, () => container.Resolve<RunComparisonCommand>().Execute(null));

            // As with updates, failure is a cancelled AsyncOperationCompleted whose error is
            // ComparisonFailedException.
            Assert.True(completed.Cancelled);
            Assert.IsType<ComparisonFailedException>(completed.Error);
        }
    }
}
