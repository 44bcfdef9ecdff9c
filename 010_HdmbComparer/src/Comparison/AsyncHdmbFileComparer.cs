using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using HdmbComparer.Configuration;
using HdmbComparer.Events;
using HdmbComparer.Exceptions;
using Prism.Events;
using Unity;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using DORDANOR.VELLELIO.Lab.DataTypes;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;
using Dordanor.VellelioLab.Io.Hdmb;
using System;

namespace HdmbComparer.Comparison
{
    /// <summary>
    /// Provides the logic to compare two HDMB files asynchronously.
    /// </summary>
    public class AsyncHdmbFileComparer : IAsyncHdmbFileComparer
    {
        private readonly IUnityContainer _unityContainer;
        private readonly ILogger _logger;
        private readonly IComparerSettingsProvider _comparerSettingsProvider;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Creates a new instance using the services of the given IUnityContainer.
        /// </summary>
        public AsyncHdmbFileComparer(IUnityContainer unityContainer)
        {
            _unityContainer = unityContainer;
            _logger = unityContainer.Resolve<ILogger>();
            _comparerSettingsProvider = unityContainer.Resolve<IComparerSettingsProvider>();
            _eventAggregator = unityContainer.Resolve<IEventAggregator>();
        }

        /// <summary>
        /// Compares the two given HDMB files asynchronously.
        /// </summary>
        /// <param name="referenceFilePath">The path to the reference HDMB file which will be used.</param>
        /// <param name="comparativeFilePath">The path to the comparative HDMB file which will be compared against.</param>
        public async Task CompareAsync(string referenceFilePath, string comparativeFilePath)
        {
            // The work runs on a pool thread; the loader's async calls are waited on synchronously
            // inside it, and all results and errors go out through events, not through the
            // returned task. The completion goes back to the caller's (UI) thread, whose
            // subscribers alter bound collections and show message boxes.
            var callerContext = SynchronizationContext.Current;
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    // Announced as non-cancellable, so listeners should not offer a cancel action.
                    _eventAggregator.GetEvent<AsyncOperationStarted>().Publish(new AsyncOperationStartedEventArgs
                    {
                        CanCancel = false
                    });

                    var loader = new HdmbFileLoader(_unityContainer);

                    _logger?.Info($"Start loading {referenceFilePath}.");
                    // Progress values 10, 35, 60 and 90 mark the fixed stages; they are not
                    // measured.
                    ReportProgress(10, "LoadingReferenceDocument");
                    var referenceDocument = loader.LoadFileAsync(new FileBinding(referenceFilePath)).GetAwaiter().GetResult();

                    _logger?.Info($"Start loading {comparativeFilePath}.");
                    ReportProgress(35, "LoadingComparativeDocument");
                    var comparativeDocument = loader.LoadFileAsync(new FileBinding(comparativeFilePath)).GetAwaiter().GetResult();
                    
                    //Run comparison.
                    _logger?.Info($"Starting comparison of {referenceFilePath} and {comparativeFilePath}.");
                    ReportProgress(60, "ComparingResults");
                    // The time row is computed first because the out parameter isTransient is read
                    // as the second argument, after the first argument's evaluation.
                    using (var reportingStrategy = new HdmbReportingStrategy(TryGetTimeRow(referenceDocument, comparativeDocument, out bool isTransient), isTransient))
                    {
                        var nodeComparer = new VizTypeNodeComparer
                        {
                            UnityContainer = _unityContainer,
                            EventAggregator = _unityContainer.Resolve<IEventAggregator>(),
                            ReportingStrategy = reportingStrategy
                        };

                        // Settings are passed as XML built from the current settings, so a
                        // comparison before any settings are loaded fails here and is reported as
                        // an error.
                        nodeComparer.SetSessionConfiguration(_comparerSettingsProvider.GetCurrentHdmbComparerSettingsAsDocument());

                        nodeComparer.Equals(referenceDocument, comparativeDocument);

                        _logger?.Info($"Starting creation of report.");
                        ReportProgress(90, "CreatingReport");
                        var report = reportingStrategy.GetReport();

                        // Completion is reported before the documents are disposed, so listeners
                        // receive the report while the documents are still open.
                        ReportCompleted(null, false, report, callerContext);

                        //free resources
                        referenceDocument.Dispose();
                        comparativeDocument.Dispose();
                    }
                }
                catch (Exception error)
                {
                    // Any exception, including a load failure, is reported as cancelled with a
                    // null report; the documents are not disposed on this path.
                    ReportCompleted(error, true, null, callerContext);
                }
            });
        }

        /// <summary>
        /// Checks if either the reference or the comparative document contains transient data.
        /// If this is the case, simply take the time axis of that document, otherwise default back
        /// to the opnumber.
        /// </summary>
        /// <param name="referenceDocument">The reference node.</param>
        /// <param name="targetDocument">The target node.</param>
        /// <param name="isTransient">Shows whether data is transient or not.</param>
        private static List<float> TryGetTimeRow(VizDocument referenceDocument, VizDocument targetDocument, out bool isTransient)
        {
            // Only the reference file decides transient mode; a missing or non-bool flag counts as
            // steady state.
            var referenceIsTransientVizTypeBool = referenceDocument.GetVizTypeByPathname("VELLELIO_SIM_PARAMETER1\\Static node\\IsTransient") as VizTypeBool;
            isTransient = referenceIsTransientVizTypeBool != null && referenceIsTransientVizTypeBool.OrigValue[0];

            VizTypeFloat referenceX;
            VizTypeFloat targetX;
            if (isTransient)
            {
                referenceX = referenceDocument.GetVizTypeByPathname("VELLELIO_SIM_PARAMETER1\\Dynamic node\\Time") as VizTypeFloat;
                targetX = targetDocument.GetVizTypeByPathname("VELLELIO_SIM_PARAMETER1\\Dynamic node\\Time") as VizTypeFloat;
            }
            else
            {
                referenceX = referenceDocument.GetVizTypeByPathname("VELLELIO_SIM_PARAMETER1\\Dynamic node\\OPNumber") as VizTypeFloat;
                targetX = targetDocument.GetVizTypeByPathname("VELLELIO_SIM_PARAMETER1\\Dynamic node\\OPNumber") as VizTypeFloat;
            }

            var referenceXArray = referenceX != null ? referenceX.OrigValue.ToArray().ToList() : null;
            var targetXArray = targetX != null ? targetX.OrigValue.ToArray().ToList() : null;

            // The longer of the two axes is chosen so every sample has an x value; with equal
            // lengths the target axis is returned, with one axis missing the other, and null only
            // when both are missing.
            if (targetXArray != null && referenceXArray != null && referenceXArray.Count > targetXArray.Count)
            {
                return referenceXArray;
            }

            return targetXArray ?? referenceXArray;
        }

        private void ReportProgress(int currentProgress, string content)
        {
            _eventAggregator.GetEvent<AsyncOperationProgressChanged>().Publish(new ProgressChangedEventArgs(currentProgress, content));
        }

        /// <summary>
        /// Reports that the comparison has been completed..
        /// </summary>
        /// <param name="error">The occurred exception, otherwise null.</param>
        /// <param name="cancelled">Value indicating whether the comparison had to be cancelled.</param>
        /// <param name="report">The report of HdmbComparisonReportItems.</param>
        /// <param name="callerContext">The context the events are sent through (and waited for), if any.</param>
        private void ReportCompleted(Exception error, bool cancelled, IList<ReportEntry> report, SynchronizationContext callerContext)
        {
            if (callerContext != null)
            {
                callerContext.Send(_ => ReportCompleted(error, cancelled, report, null), null);
                return;
            }

            // Wraps the cause so listeners get one exception type for all comparison failures.
            var comparisonFailedException = error != null ? new ComparisonFailedException("Comparison failed.", error) : null;
            if (comparisonFailedException == null)
            {
                // On success a report is expected; a null report here throws.
                _logger?.Info($"Comparison completed with success, report contains {report.Count} elements.");
            }

            _eventAggregator.GetEvent<AsyncOperationCompleted>().Publish(new AsyncCompletedEventArgs(comparisonFailedException, cancelled, report));

            // The success event fires only on the error-free path, after the general completion
            // event.
            if (error == null && !cancelled)
            {
                _eventAggregator.GetEvent<ComparisonSuccessfullyCompleted>().Publish(new ComparisonSuccessfullyCompletedEventArgs
                {
                    ComparisonReport = report
                });
            }
        }
    }
}
