/*
 * Builds modelDescription.xml from a data source in a fixed sequence. The inputs and the requested
 * standard are checked first, then connectors and the experiment are read, the model description
 * is built by a factory registered in Unity under the fmiStandard name, and the result is
 * serialized to the target. ProgressChanged reports 10, 50 and 60 along the way. CreateAsync runs
 * this work on a thread pool thread. Errors reach the caller through the awaited task, not through
 * AsyncCompleted, which is raised on success or by Cancel.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dordanor.Diagnostics;
using Dordanor.Fmu.Common;
using Dordanor.Fmu.Common.Exceptions;
using Dordanor.Fmu.ModelDescription.Fmi20;
using Dordanor.Fmu.ModelDescription.Fmi20.Types;
using Dordanor.Fmu.ModelDescription.ModelDefinition;
using Dordanor.Fmu.ModelDescription.ModelInterface;
using Dordanor.Fmu.ModelDescription.Util;
using Dordanor.Vellelio.Io.ScsFileAccess;
using Dordanor.Net.Utilities.Converters;
using Dordanor.Net.Utilities.Io;
using Unity;

namespace Dordanor.Fmu.ModelDescription
{
    /// <inheritdoc cref="IModelDescriptionFileGeneratorAsync" />
    public class ModelDescriptionFileGenerator : IModelDescriptionFileGeneratorAsync
    {
        /// <summary>
        /// Created once per instance, so after Cancel every later run of this generator stops as
        /// cancelled.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// The token source lives as long as the generator, so the cancel state is shared by every
        /// run of this instance.
        /// </summary>
        public ModelDescriptionFileGenerator() => _cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Unity injects these properties. Logger is optional because it is only called through
        /// `?.`, but the other four are used directly.
        /// </summary>
        [Dependency]
        public ILogger Logger { get; set; }

        [Dependency]
        public IUnityContainer UnityContainer { get; set; }

        [Dependency]
        public IModelInterfaceReader ModelInterfaceReader { get; set; }

        [Dependency]
        public IModelExperimentReader ModelExperimentReader { get; set; }

        [Dependency]
        public IFileService FileService { get; set; }

        private void Create(string fmiStandard,
                           ModelDescriptionMetaData metadata,
                           IDataSource dataSource,
                           IDataTarget target)
        {
            Logger?.Info(CallerMemberInfo.Create(),
                $"Try to create 'modelDescription.xml' from data source {dataSource.FileName}.");
            // Validation comes before any reading, so bad arguments throw before the data source
            // is opened.
            if(metadata == null)
                throw new ArgumentException(message: "Model metadata is mandatory", paramName: nameof(metadata));
            if(dataSource == null || target == null)
                throw new ArgumentException(message: "Source/target are mandatory", paramName: "dataSource/target");
            // fmiStandard must equal the name of an IModelDescriptionFactory registration, for
            // example the name the FMI 2.0 factory is registered under. Any other string is
            // rejected here, before the resolve further down could fail.
            if(!UnityContainer.Registrations.Any(predicate: registration => registration.Name == fmiStandard
                    && registration.RegisteredType == typeof(IModelDescriptionFactory)))
                throw new ArgumentException(message: "Desired FMI standard not supported",
                    paramName: nameof(fmiStandard));
            ProgressChanged?.Invoke(sender: this,
                e: new ProgressChangedEventArgs(progressPercentage: 10, userState: "ProgressConnectorData"));
            // ToList makes the reader finish its work before 50 % is reported.
            var modelInterface = ModelInterfaceReader.Read(dataSource: dataSource)
                                                     .ToList();
            ProgressChanged?.Invoke(sender: this,
                e: new ProgressChangedEventArgs(progressPercentage: 50, userState: "ProgressModelExperimentData"));
            var modelExperiment = ModelExperimentReader.Read(dataSource: dataSource);
            ProgressChanged?.Invoke(sender: this,
                e: new ProgressChangedEventArgs(progressPercentage: 60, userState: "ProgressWritingModelDescriptionFile"));
            // The factory returns object. FmuXmlFileService serializes by runtime type, so the
            // file is written as the concrete model description type.
            var modelDescription = UnityContainer.Resolve<IModelDescriptionFactory>(name: fmiStandard)
                                                 .Create(modelInterface: modelInterface, descriptionMetaData: metadata,
                                                    experiment: modelExperiment);
            // A cancelled run stops here and leaves the target as it is.
            _cancellationTokenSource.Token.ThrowIfCancellationRequested();
            // The old target is removed only after cancellation has been checked, so a cancelled
            // run leaves it untouched.
            if(File.Exists(path: target.FileName))
                File.Delete(path: target.FileName);
            FileService.Serialize(filePath: target.FileName, data: modelDescription);
            // The cancelled flag is set only by a Cancel that came after the check above.
            AsyncCompleted?.Invoke(sender: this,
                e: new AsyncCompletedEventArgs(error: null, cancelled: _cancellationTokenSource.IsCancellationRequested,
                    userState: null));
            Logger?.Info(CallerMemberInfo.Create(),
                $"'modelDescription.xml' successfully created from data source {dataSource.FileName}.");
        }

        /// <inheritdoc />
        public async Task CreateAsync(string fmiStandard,
                                      ModelDescriptionMetaData metadata,
                                      IDataSource dataSource,
                                      IDataTarget target)
        {
            // Task.Run moves the file reading and writing off the caller's thread. ProgressChanged
            // and AsyncCompleted are raised on that worker thread, and validation exceptions are
            // thrown when the task is awaited.
            await Task.Run(action: () => Create(fmiStandard: fmiStandard, metadata: metadata, dataSource: dataSource,
                target: target));
        }

        /// <inheritdoc />
        public void Cancel()
        {
            // This guard means repeated Cancel calls raise AsyncCompleted only once.
            if(_cancellationTokenSource.IsCancellationRequested)
                return;
            _cancellationTokenSource.Cancel();
            AsyncCompleted?.Invoke(sender: this,
                e: new AsyncCompletedEventArgs(error: null, cancelled: true, userState: null));
        }

        /// <inheritdoc />
        public event ProgressChangedEventHandler ProgressChanged;


        /// <inheritdoc />
        public event AsyncCompletedEventHandler AsyncCompleted;
    }
}
