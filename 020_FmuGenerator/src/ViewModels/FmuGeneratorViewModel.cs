namespace FmuGenerator.ViewModels
{
    using System;
    using Commands;
    using Dordanor.Fmu.Common;
    using Dordanor.Fmu.ModelDescription.ModelDefinition;
    using Dordanor.Translation;
    using Events;
    using System.ComponentModel;
    using System.DirectoryServices.AccountManagement;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;
    using Prism.Events;
    using Unity;

    /// <summary>
    /// The view model class for the FMU generator. Implements the <see cref="IUserDataProvider"/>
    /// for the <see cref="Controllers.FmuGeneratorController"/>.
    /// </summary>
    public class FmuGeneratorViewModel : IUserDataProvider, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Default FMU version
        /// </summary>
        private const string FmuDefaultVersion = "1.0";

        /// <summary>
        /// Reference to unity container.
        /// </summary>
        private readonly IUnityContainer _unityContainer;

        /// <summary>
        /// Field for injected <see cref="IEventAggregator"/>.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Backing field of <see cref="SimulationModelFilePath"/>.
        /// </summary>
        private string _simulationModel;

        /// <summary>
        /// Backing field of <see cref="Author"/>.
        /// </summary>
        private string _author;

        /// <summary>
        /// Backing field of <see cref="FmuVersion"/>.
        /// </summary>
        private string _fmuVersion;

        /// <summary>
        /// Backing field of <see cref="ModelIdentifier"/>.
        /// </summary>
        private string _modelIdentifier;

        /// <summary>
        /// Backing field of <see cref="ModelName"/>.
        /// </summary>
        private string _modelName;

        /// <summary>
        /// Backing field of <see cref="ModelDescription"/>.
        /// </summary>
        private string _modelDescription;

        /// <summary>
        /// Backing field of <see cref="IconFilePath"/>.
        /// </summary>
        private string _iconFilePath;

        /// <summary>
        /// Backing field of <see cref="HelpDirectoryPath"/>.
        /// </summary>
        private string _helpDirectoryPath;

        /// <summary>
        /// Backing field of <see cref="OutputDirectoryPath"/>.
        /// </summary>
        private string _outputDirectoryPath;

        /// <summary>
        /// Gets or sets the localized resource provider.
        /// </summary>
        [Unity.Dependency]
        public ILocalizedResourceProvider ResourceProvider { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FmuGeneratorViewModel"/> class.
        /// </summary>
        [InjectionConstructor]
        public FmuGeneratorViewModel(IUnityContainer unityContainer, IDataSource dataSource)
        {
            // Kept because the data source is resolved again each time the model path changes.
            _unityContainer = unityContainer;
            _eventAggregator = unityContainer.Resolve<IEventAggregator>();

            // Runs before the commands are resolved, so property setters here must not rely on
            // them.
            SetDefaults(dataSource.FileName);

            SelectFmuIconCommand = unityContainer.Resolve<BrowseIconCommand>();
            SelectSimulationModelCommand = unityContainer.Resolve<BrowseSimulationModelCommand>();
            SelectFolderCommand = unityContainer.Resolve<BrowseFolderCommand>();
            GenerateFmuCommand = unityContainer.Resolve<GenerateFmuCommand>();
            OpenUrlCommand = unityContainer.Resolve<OpenUrlCommand>();
            OpenAboutDialogCommand = unityContainer.Resolve<OpenAboutDialogCommand>();
            CancelFmuGenerationCommand = unityContainer.Resolve<CancelFmuGenerationCommand>();

            _eventAggregator.GetEvent<FileOrFolderSelectionCompleted>().Subscribe(OnFileOrFolderSelectionCompleted);
        }

        /// <summary>
        /// Set default values.
        /// </summary>
        private void SetDefaults(string simulationFileName)
        {
            // An empty file name leaves identifier, name and output folder unset.
            if (!string.IsNullOrEmpty(simulationFileName))
            {
                SimulationModelFilePath = simulationFileName;
                SetDefaultsDependingOnSimulationModelFilePath(simulationFileName);
            }

            string userName;
            try
            {
                // The directory lookup can fail, e.g. off the domain; any exception falls back to
                // the logon name.
                userName = UserPrincipal.Current.DisplayName;
            }
            catch
            {
                userName = Environment.UserName;
            }

            Author = userName;
            FmuVersion = FmuDefaultVersion;
        }

        /// <summary>
        /// Additional defaults that depend on a valid simulation model file path.
        /// </summary>
        /// <param name="simulationFileName">Unvalidated file name.</param>
        private void SetDefaultsDependingOnSimulationModelFilePath(string simulationFileName)
        {
            if (string.IsNullOrEmpty(ModelIdentifier))
            {
                // "C:\Models\Cooler.scs" gives "Cooler" for both identifier and name and
                // "C:\Models" as output folder.
                ModelIdentifier = Path.GetFileNameWithoutExtension(simulationFileName);
            }

            if (string.IsNullOrEmpty(ModelName))
            {
                ModelName = Path.GetFileNameWithoutExtension(simulationFileName);
            }

            if (string.IsNullOrEmpty(OutputDirectoryPath))
            {
                OutputDirectoryPath = Path.GetDirectoryName(simulationFileName);
            }
        }

        /// <summary>
        /// Called when something has been selected from the browse dialog.
        /// </summary>
        private void OnFileOrFolderSelectionCompleted(FileOrFolderSelectionCompletedEventArgs args)
        {
            // The selection event names the target property as a string; a name not on this class
            // is ignored without notice.
            string targetPropertyName = args.Target as string;

            if (targetPropertyName != null)
            {
                PropertyInfo prop = GetType().GetProperty(targetPropertyName);
                // Goes through the public setter, so notification and side effects such as the
                // model path defaults still run.
                prop?.SetValue(this, args.FileOrFolderName);
            }
        }

        /// <summary>
        /// Gets or sets the value representing one of the models that the FMU is based on.
        /// </summary>
        public string SimulationModelFilePath
        {
            get => _simulationModel;
            set
            {
                _simulationModel = value;

                // Defaults are derived before the data source is updated and the change announced.
                SetDefaultsDependingOnSimulationModelFilePath(value);
                // Resolves the data source anew on every set to keep its file name in step with
                // the user's choice.
                _unityContainer.Resolve<IDataSource>().FileName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the value representing the FMU model identifier.
        /// </summary>
        public string ModelIdentifier
        {
            get => _modelIdentifier;
            set
            {
                _modelIdentifier = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the value representing the FMU model name.
        /// </summary>
        public string ModelName
        {
            get => _modelName;
            set
            {
                _modelName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the value representing the FMU model description.
        /// </summary>
        public string ModelDescription
        {
            get => _modelDescription;
            set
            {
                _modelDescription = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the value representing the FMU model author.
        /// </summary>
        public string Author
        {
            get => _author;
            set
            {
                _author = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the value representing the FMU model version.
        /// </summary>
        public string FmuVersion
        {
            get => _fmuVersion;
            set
            {
                _fmuVersion = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the value representing the path to the FMU help documentation.
        /// </summary>
        public string HelpDirectoryPath
        {
            get => _helpDirectoryPath;
            set
            {
                _helpDirectoryPath = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the value representing the FMU icon.
        /// </summary>
        public string IconFilePath
        {
            get => _iconFilePath;
            set
            {
                _iconFilePath = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the value representing the FMU output directory.
        /// </summary>
        public string OutputDirectoryPath
        {
            get => _outputDirectoryPath;
            set
            {
                _outputDirectoryPath = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the progress view model.
        /// </summary>
        [Unity.Dependency]
        public IProgressViewModel Progress { get; set; }

        /// <summary>
        /// Gets or sets the update view model.
        /// </summary>
        [Unity.Dependency]
        public IFmuGeneratorUpdateViewModel Update { get; set; }

        /// <summary>
        /// Gets the command to start the selection of the FMU icon via open file dialog.
        /// </summary>
        public ICommand SelectFmuIconCommand { get; }

        /// <summary>
        /// Gets the command to start the selection of a simulation model.
        /// </summary>
        public ICommand SelectSimulationModelCommand { get; }

        /// <summary>
        /// Gets the command to start the selection of a folder via open folder dialog.
        /// </summary>
        public ICommand SelectFolderCommand { get; }

        /// <summary>
        /// Gets the command to start the generation of an FMU file.
        /// </summary>
        public ICommand GenerateFmuCommand { get; }

        /// <summary>
        /// Gets the command to cancel FMU generation of an FMU file.
        /// </summary>
        public ICommand CancelFmuGenerationCommand { get; }

        /// <summary>
        /// Gets the command to open an URL in an external browser.
        /// </summary>
        public ICommand OpenUrlCommand { get; }

        /// <summary>
        /// Gets the command to open the information about FMU generator via context menu.
        /// </summary>
        public ICommand OpenAboutDialogCommand { get; }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handles the portion of the OnPropertyChanged event, which notifies any bound target of any changes to the values of properties.
        /// </summary>
        /// <param name="propertyName">The name of the property that changes.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Releases the event subscriptions.
        /// </summary>
        public void Dispose()
        {
            (Update as IDisposable)?.Dispose();
            (Progress as IDisposable)?.Dispose();
            // Disposes the child view models too, so their aggregator subscriptions end with this
            // one.
            _eventAggregator.GetEvent<FileOrFolderSelectionCompleted>().Unsubscribe(OnFileOrFolderSelectionCompleted);
        }

        /// <inheritdoc />
        public ModelDescriptionMetaData GetModelDescriptionMetaData()
        {
            return new ModelDescriptionMetaData
            {
                Author = Author,
                FmuDescription = ModelDescription,
                FmuName = ModelName,
                ModelIdentifier = ModelIdentifier,
                Version = FmuVersion,
            };
        }

        /// <inheritdoc />
        public string GetOutputDirectoryPath()
        {
            return OutputDirectoryPath;
        }

        /// <inheritdoc />
        public string GetIconFilePath()
        {
            if (string.IsNullOrEmpty(IconFilePath))
            {
                // An empty icon path falls back to the bundled icon relative to the current
                // working directory, not to the executable folder.
                return Path.Combine(Directory.GetCurrentDirectory(), "Resources", "Fmu", "model.png");
            }

            return IconFilePath;
        }

        /// <inheritdoc />
        public string GetHelpDirectoryPath()
        {
            if (string.IsNullOrEmpty(HelpDirectoryPath))
            {
                return Path.Combine(Directory.GetCurrentDirectory(), "Resources", "Fmu", "documentation");
            }

            return HelpDirectoryPath;
        }

        /// <inheritdoc />
        public string GetRequestedFmiStandard()
        {
            // Only FMI 2.0 is ever requested.
            return "FMI20";
        }
    }
}
