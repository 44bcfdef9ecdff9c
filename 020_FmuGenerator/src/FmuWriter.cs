/*
 * Builds an FMU package. A run publishes a start event and gets a GUID from the data source file's
 * version and the FMI standard. It then starts three stages at once: writing the model
 * description, resolving dependencies, and processing the data source into a temporary file. Once
 * all three have finished, it assembles a package definition and starts the package builder
 * without awaiting it. Progress from every stage is merged into one weighted percentage and
 * published through the event aggregator. Success, cancellation and errors end in
 * CompleteCreationProcess, which publishes the completed event and clears the aggregator; that
 * clearing also marks the run as finished for Cancel.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using Dordanor.Fmu.Common;
using Dordanor.Fmu.ModelDependencyResolver;
using Dordanor.Fmu.ModelDescription;
using Dordanor.Fmu.ModelDescription.ModelDefinition;
using Dordanor.Io.Packaging;

using FmuGenerator.Events;
using FmuGenerator.Processors;
using FmuGenerator.Util;

using Prism.Events;

using Unity;
using Unity.Resolution;

using File = System.IO.File;

namespace FmuGenerator
{
    public class FmuWriter : IAsyncFmuWriter
    {
        private const string ModelDescriptionFileName = "modelDescription.xml";
        /// <summary>
        /// Receives the processed data in the working directory; the package later takes it by this
        /// file name.
        /// </summary>
        private readonly IDataTarget _temporaryDataTarget = new FileBasedData { FileName = Path.Combine(Directory.GetCurrentDirectory(), "temporary.scs") };

        private IModelDependencyResolverAsync _masterDependencyResolver;
        private IModelDescriptionFileGeneratorAsync _modelDescriptionGenerator;
        private CancellationTokenSource _cancellationTokenSource;
        private IEventAggregator _eventAggregator;
        private IAsyncDataSourceProcessor _dataSourceProcessor;
        private IAsyncPackageBuilder _fmuBuilder;

        /// <summary>
        /// Each holds the last percentage, from 0 to 100, reported by one stage; UpdateProgress
        /// combines them.
        /// </summary>
        private int _currentModelDescriptionFileGeneratingProgress;
        private int _currentDependencyResolvingProgress;
        private int _currentZipPackageCreatingProgress;
        private int _currentDataSourceProcessingProgress;

        /// <summary>
        /// Set by Unity property injection; CreateFmuAsync resolves every collaborator from it, so
        /// it must be set before a run.
        /// </summary>
        [Unity.Dependency]
        public IUnityContainer UnityContainer { get; set; }

        public void Cancel()
        {
            // Does nothing when no run was started, when cancellation was already requested, or
            // when the aggregator is null because no run is in progress.
            if (_cancellationTokenSource == null || _cancellationTokenSource.IsCancellationRequested || !IsCreating)
            {
                return;
            }

            CompleteCreationProcess(true);
        }

        /// <summary>
        /// The aggregator field also serves as the running flag: it is set when a run starts and
        /// nulled when the run completes.
        /// </summary>
        private bool IsCreating => _eventAggregator != null;

        public async Task CreateFmuAsync(ModelDescriptionMetaData modelDescriptionMetaData, string iconFilePath, string helpDirectoryPath, string outputDirectory, string fmiStandard)
        {
            // Packaging reports a failure from its worker thread. Completion is handed back to the
            // thread that started the run, because its subscribers show messages over the window.
            var synchronizationContext = SynchronizationContext.Current;
            try
            {
                // A new token source and zeroed progress for each run keep a previous run's values
                // out of the weighted average.
                _cancellationTokenSource = new CancellationTokenSource();

                _currentModelDescriptionFileGeneratingProgress = 0;
                _currentDependencyResolvingProgress = 0;
                _currentZipPackageCreatingProgress = 0;
                _currentDataSourceProcessingProgress = 0;

                _eventAggregator = UnityContainer.Resolve<IEventAggregator>();
                _eventAggregator?.GetEvent<AsyncOperationStarted>().Publish(new AsyncOperationStartedEventArgs
                                                                            {
                                                                                CanCancel = true,
                                                                            });

                var dataSource = UnityContainer.Resolve<IDataSource>();
                var versionProvider = new Dordanor.Vellelio.Io.ScsFileAccess.ScsFileVersionProvider(dataSource.FileName);
                var version = versionProvider.Version;
                var guidProvider = UnityContainer.Resolve<IFmuGuidRepository>();

                // The GUID is written into the metadata before the model description is generated,
                // so the description carries it.
                var fmuGuid = guidProvider.GetGuid(version, fmiStandard);

                modelDescriptionMetaData.Guid = fmuGuid;

                // Create model description file
                _modelDescriptionGenerator = UnityContainer.Resolve<IModelDescriptionFileGeneratorAsync>();

                _modelDescriptionGenerator.ProgressChanged += (s, a) =>
                {
                    UpdateProgress(s, a.ProgressPercentage, a.UserState);
                };

                _modelDescriptionGenerator.AsyncCompleted += (s, a) =>
                {
                    UpdateProgress(s, 100);
                };

                var modelDescriptionFilePath = Path.Combine(Directory.GetCurrentDirectory(), ModelDescriptionFileName);
                var target = CreateDataTarget(modelDescriptionFilePath);

                // Not awaited here; dependency resolution and data processing start right after,
                // so the three stages overlap.
                var createModelDescriptionTask = _modelDescriptionGenerator.CreateAsync(fmiStandard, modelDescriptionMetaData, dataSource, target);
                
                // Resolve Cooling System Dependencies
                _masterDependencyResolver = UnityContainer.Resolve<IModelDependencyResolverAsync>();

                _masterDependencyResolver.ProgressChanged += (s, a) =>
                {
                    UpdateProgress(s, a.ProgressPercentage);
                };

                _masterDependencyResolver.AsyncCompleted += (s, a) =>
                {
                    UpdateProgress(s, 100);
                };

                var resolveDependencyTask = _masterDependencyResolver.ReadAsync(dataSource);
                   
                // Process Cooling System
                _dataSourceProcessor = UnityContainer.Resolve<IAsyncDataSourceProcessor>();

                _dataSourceProcessor.ProgressChanged += (s, a) =>
                {
                    UpdateProgress(s, a.ProgressPercentage);
                };

                _dataSourceProcessor.AsyncCompleted += (s, a) =>
                {
                    UpdateProgress(s, 100);
                };

                var processorTask = _dataSourceProcessor.ProcessAsync(dataSource, _temporaryDataTarget);

                // If any awaited stage throws, the catch below cancels the stages still running
                // and publishes the exception.
                var resolvedDependencies = await resolveDependencyTask;
                await createModelDescriptionTask;
                await processorTask;

                // A cancelled run ends here, before anything is packaged.
                if (_cancellationTokenSource.IsCancellationRequested)
                {
                    return;
                }

                // The ParameterOverride supplies the model identifier to the builder's constructor
                // parameter named modelIdentifier.
                var packageDefinitionBuilder =
                    UnityContainer.Resolve<IPackageDefinitionBuilder>(new ParameterOverride("modelIdentifier",
                                                                                            modelDescriptionMetaData.ModelIdentifier));

                packageDefinitionBuilder.AddImage(iconFilePath);
                packageDefinitionBuilder.AddHelp(helpDirectoryPath);
                packageDefinitionBuilder.AddCoolingSystem(_temporaryDataTarget.FileName);
                packageDefinitionBuilder.Add32And64BitDlls(DllPath(version, "x86", fmiStandard), DllPath(version, "x64", fmiStandard));
                // Added by file name only; the description was written under this name in the
                // working directory.
                packageDefinitionBuilder.AddModelDescription(ModelDescriptionFileName);
                packageDefinitionBuilder.AddDependencies(resolvedDependencies);

                // Generate Fmu Zip File
                _fmuBuilder = UnityContainer.Resolve<IAsyncPackageBuilder>();

                _fmuBuilder.ProgressChanged += (s, a) =>
                {
                    UpdateProgress(s, a.ProgressPercentage);
                };

                // Every outcome of packaging ends the run here, because BuildAsync below is not
                // awaited.
                _fmuBuilder.AsyncCompleted += (s, a) =>
                {
                    if (synchronizationContext != null)
                        synchronizationContext.Post(_ => CompleteCreationProcess(a.Cancelled, a.Error), null);
                    else
                        CompleteCreationProcess(a.Cancelled, a.Error);
                };

                // A model identifier of "Pump" gives outputDirectory\Pump.fmu; an existing file
                // with that name is deleted first.
                var fmuFilePath = Path.Combine(outputDirectory, modelDescriptionMetaData.ModelIdentifier + ".fmu");

                if (File.Exists(fmuFilePath))
                {
                    File.Delete(fmuFilePath);
                }

                // CreateFmuAsync returns once packaging has started; completion comes through the
                // AsyncCompleted handler above.
                _fmuBuilder.BuildAsync(packageDefinitionBuilder.Result, fmuFilePath);
            }
            catch (Exception ex)
            {
                // An exception raised while resolving, preparing or awaiting ends the run as
                // cancelled, which stops the other stages and puts the exception in the completed
                // event.
                CompleteCreationProcess(true, ex);
            }
        }

        /// <summary>
        /// Synchronized locks on the instance, because stage events can come from different threads
        /// and all of them write the shared progress fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void UpdateProgress(object sender, int progressPercentage, object userState = null)
        {
            string busyContent = null;

            switch (sender)
            {
                case IModelDescriptionFileGeneratorAsync _:
                    _currentModelDescriptionFileGeneratingProgress = progressPercentage;
                    // Shows the generator's user state as busy text, or a fixed key when the
                    // generator supplies none.
                    busyContent = userState?.ToString() ?? "FinishedModelDescriptionProcess";
                    break;

                case IModelDependencyResolverAsync _:
                    _currentDependencyResolvingProgress = progressPercentage;
                    busyContent = progressPercentage == 100 ? "FinishedDataCollectionProcess" : "ProgressCollectingData";
                    break;

                case IAsyncPackageBuilder _:
                    _currentZipPackageCreatingProgress = progressPercentage;
                    busyContent = "ProgressPackagingFmuData";
                    break;

                case IAsyncDataSourceProcessor _:
                    _currentDataSourceProcessingProgress = progressPercentage;
                    busyContent = progressPercentage == 100 ? "FinishedProcessCoolingSystem" : "ProgressProcessCoolingSystem";
                    break;
            }

            // The weights add up to 1.0. With model description at 100, dependencies at 100,
            // processing at 50 and packaging at 0, this gives 25 + 25 + 5 + 0 = 30.
            var weightedAverage = (int)Math.Round((0.25 * _currentModelDescriptionFileGeneratingProgress)
                                                  + (0.25 * _currentDependencyResolvingProgress)
                                                  + (0.10 * _currentDataSourceProcessingProgress)
                                                  + (0.40 * _currentZipPackageCreatingProgress));

            _eventAggregator?.GetEvent<AsyncOperationProgressChanged>().Publish(new AsyncOperationProgressChangedEventArgs
                                                                                {
                                                                                    ProgressValue = weightedAverage,
                                                                                    BusyContent = busyContent,
                                                                                });
        }

        private void CompleteCreationProcess(bool cancel = false, Exception ex = null)
        {
            // Stops the token and every stage only once; a second cancelling call skips this step
            // but still publishes below.
            if (cancel && !_cancellationTokenSource.IsCancellationRequested)
            {
                _cancellationTokenSource.Cancel();

                _masterDependencyResolver?.Cancel();
                _modelDescriptionGenerator?.Cancel();
                _dataSourceProcessor?.Cancel();
                _fmuBuilder?.Cancel();
            }

            _eventAggregator?.GetEvent<AsyncOperationCompleted>().Publish(new AsyncOperationCompletedEventArgs
                                                                          {
                                                                              Cancelled = cancel,
                                                                              Error = ex,
                                                                          });

            // After this, progress events publish nothing and Cancel does nothing until the next
            // run sets the aggregator again.
            _eventAggregator = null;
        }

        private IDataTarget CreateDataTarget(string filePath)
        {
            var target = UnityContainer.Resolve<IDataTarget>();
            target.FileName = filePath;

            return target;
        }
        
        /// <summary>
        /// With version "5.2", bitness "x86" and standard "2.0", this gives &lt;working
        /// directory&gt;\Resources\Fmu\Dll\2.0\Dordanor.Vellelio.Fmu.5.2.x86.dll.
        /// </summary>
        private static string DllPath(string vellelioVersion, string bitness, string fmiStandard)
        {
            return Path.Combine(Directory.GetCurrentDirectory(), "Resources", "Fmu", "Dll", fmiStandard, $"Dordanor.Vellelio.Fmu.{vellelioVersion}.{bitness}.dll");
        }
    }
}
