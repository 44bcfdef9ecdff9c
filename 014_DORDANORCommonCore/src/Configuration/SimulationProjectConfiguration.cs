/*
 * Loads and saves per-project path settings in a configuration file named after the id, under the
 * user's application data folder. The constructor opens that file; if it cannot be parsed, the
 * constructor deletes it and reopens it. Initialize then adds a PathSettingsSection when missing
 * and keeps a clone in PathSettings, and a file that did not yet exist is saved at once.
 * GetComponentFileDirectory reads only from the in-memory PathSettings. Save deletes the file,
 * opens a fresh configuration, lets Update insert a new clone of PathSettings, and writes it,
 * logging a warning instead of throwing when writing fails.
 */
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using Unity;

namespace DORDANOR.Common.Core.Configuration
{
    public class SimulationProjectConfiguration : IComponentFilesDirectoryLookup
    {
        private readonly string _id;

        public virtual string GetComponentFileDirectory(string componentTypeId)
        {
            // Linear search with an exact, case-sensitive string match on ComponentType; the first
            // matching entry wins.
            var componentFileLocation = ((PathSettingsSection)PathSettings)
                .PathSettingsCollection
                .Cast<ComponentFileLocationElement>()
                .FirstOrDefault(elem => { return elem.ComponentType == componentTypeId; });
            // Unknown ids yield string.Empty rather than null, so callers test for an empty
            // result.
            if (componentFileLocation == null)
            {
                return string.Empty;
            }

            return componentFileLocation.Path;
        }

        public SimulationProjectConfiguration(string id, IUnityContainer unityContainer)
        {
            if (id == null)
            {
                throw new ArgumentNullException(nameof(id));
            }

            _id = id;
            var map = CreateFileMap();
            System.Configuration.Configuration configuration;
            try
            {
                configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            }
            catch (ConfigurationErrorsException)
            {
                // A file that fails to parse is discarded and a default configuration opened in
                // its place, so its earlier settings are lost.
                File.Delete(map.ExeConfigFilename);
                configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            }
            Initialize(configuration); 
            // Writes the file on first use so later runs find it.
            if(!configuration.HasFile)
            {
                configuration.Save();
            }
        }

        public ConfigurationSection PathSettings { get; private set; }

        /// <summary>
        /// Gets the identifier for the folder which contains the elements for the simulation project
        /// configuration.
        /// </summary>
        public string Id => _id;

        /// <summary>
        /// Initializes with the specified configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        private void Initialize(System.Configuration.Configuration configuration)
        {
            if (configuration.GetSection(PathSettingsSection.Name) == null)
            {
                configuration.Sections.Add(PathSettingsSection.Name, new PathSettingsSection());
            }

            PathSettingsSection pathSettingsSection = (PathSettingsSection)configuration.GetSection(PathSettingsSection.Name);
            if (pathSettingsSection != null)
            {
                // A clone is kept so PathSettings is not bound to this configuration object, which
                // the constructor does not keep.
                PathSettings = pathSettingsSection.Clone();
            }

        }

        /// <summary>
        /// Updates the specified configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        private void Update(System.Configuration.Configuration configuration)
        {
            var currentSection = (PathSettingsSection)PathSettings;
            if (currentSection != null)
            {
                // A section already added to one configuration cannot be added to another, and
                // Save opens a new configuration each time, so a fresh clone is needed.
                PathSettings = currentSection.Clone();
            }

            // The old section is removed first because Add fails if the name is already present.
            configuration.Sections.Remove(PathSettingsSection.Name);
            configuration.Sections.Add(PathSettingsSection.Name, PathSettings);
        }

        private ExeConfigurationFileMap CreateFileMap()
        {
            // file name: {prefix}.config
            var configurationFileName = this._id + ".config";

            // {AppData}/DORDANOR/Config/{prefix}.config
            var configurationFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\DORDANOR\\Config", configurationFileName);

            // For id "ProjA" the map points to ApplicationData\DORDANOR\Config\ProjA.config.
            return new ExeConfigurationFileMap { ExeConfigFilename = configurationFilePath };
        }

        /// <summary>
        /// Saves the project configuration.
        /// </summary>
        /// <param name="logger">The <see cref="ILogger"/> to use to log any possible error messages.</param>
        public void Save(ILogger logger)
        {
            var fileMap = CreateFileMap();
            // delete old version
            if (File.Exists(fileMap.ExeConfigFilename))
            {
                // Deleting first means the written file holds only what Update puts in.
                File.Delete(fileMap.ExeConfigFilename);
            }
            var configuration = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            
            Update(configuration);

            try
            {
                // Save all changed
                configuration.Save(ConfigurationSaveMode.Modified);
            }
            catch(Exception)
            {
                // Failures are only logged, so callers cannot tell whether saving succeeded.
                logger.Warn($"Could not write VELLELIO configuration to {fileMap.ExeConfigFilename}");
            }
        }
    }
}
