/*
 * Fills in an FMI 2.0 model description that is read once from a template file in the constructor,
 * and returns it. Create copies the metadata and the default experiment into it, then adds one
 * scalar variable per connector. Output connectors are also listed in the model structure, and
 * each unit name is added to the unit definitions only once. All of this works on the single
 * `_modelDescription` object. A second Create call on the same instance adds to what the first
 * call left behind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Linq;
using Dordanor.Diagnostics;
using Dordanor.Fmu.ModelDescription.Fmi20.Types;
using Dordanor.Fmu.ModelDescription.ModelDefinition;
using Dordanor.Net.Utilities.Converters;
using Dordanor.Net.Utilities.Io;
using Dordanor.Fmu.ModelDescription.Units;
using Unity;

namespace Dordanor.Fmu.ModelDescription.Fmi20
{
    public class ModelDescriptionFactory : IModelDescriptionFactory
    {
        /// <summary>
        /// The template from the constructor, changed in place by every Add method. It must already
        /// contain ModelVariables, ModelStructure.Outputs, UnitDefinitions, CoSimulation and
        /// DefaultExperiment, because the code uses them without checking for null.
        /// </summary>
        private readonly FmiModelDescription _modelDescription;

        [Dependency]
        public ILogger Logger { get; set; }

        [Dependency]
        public IUnitDescriptionRepository UnitDescriptionRepository { get; set; }

        [Dependency]
        public BijectiveTypeConverter<ModelConnectorDescription, FmiScalarVariable> ConnectorConverter { get; set; }

        [Dependency]
        public BijectiveTypeConverter<UnitDescription, FmiUnit> UnitConverter { get; set; }

        /// <summary>
        /// Unity uses this constructor. The template path is given at registration, and the file
        /// service deserializes it before any injected property is set.
        /// </summary>
        [InjectionConstructor]
        public ModelDescriptionFactory(IFileService fileService, string defaultModelDescriptionFilePath)
            => _modelDescription = fileService.Deserialize<FmiModelDescription>(filePath: defaultModelDescriptionFilePath);

        public object Create(IEnumerable<ModelConnectorDescription> modelInterface, ModelDescriptionMetaData descriptionMetaData, ModelExperiment experiment)
        {
            Logger?.Info(CallerMemberInfo.Create(), $"Try to create model description for {descriptionMetaData.FmuName} in FMI version 2.0.");
            // Metadata and the experiment are written before the connectors, but neither depends
            // on the connectors.
            AddMetaData(modelDescriptionMetaData: descriptionMetaData);
            AddExperiment(experiment: experiment);
            foreach(var connector in modelInterface)
            {
                AddModelConnector(modelConnectorDescription: connector);
            }
            Logger?.Info(CallerMemberInfo.Create(), $"Successfully created model description for {descriptionMetaData.FmuName} in FMI version 2.0.");
            return _modelDescription;
        }

	    /// <summary>
	    /// In FMI 2.0 an Unknown's index is the 1-based position of its variable in ModelVariables.
	    /// </summary>
	    private static FmiUnknown CreateOutput(int index) =>
		    new FmiUnknown
			    {
				    Index = index
			    };

	    private FmiUnit GetUnit(string unitName)
	    {
		    var unitDescription = UnitDescriptionRepository.GetUnitDescription(unitName: unitName);
		    // Gives the converted unit the name stored in the repository entry that matched
		    // unitName.
		    return (FmiUnit) UnitConverter.ConvertFrom(context: null, culture: CultureInfo.InvariantCulture,
			    value: unitDescription);
	    }

        private void AddModelConnector(ModelConnectorDescription modelConnectorDescription)
        {
            var variable = (FmiScalarVariable) ConnectorConverter.ConvertFrom(context: null, culture: CultureInfo.InvariantCulture, value: modelConnectorDescription);
            // GetIndex reads the count before the Add below. With two variables already present,
            // the new one gets value reference 3 and becomes the third entry.
            variable.ValueReference = GetIndex();
            // Calls GetIndex again before the Add, so the output index is the same as the value
            // reference. In the example above both are 3.
            var output = CreateOutput(GetIndex());
            // The unit is looked up for every connector, including those whose unit is already
            // defined.
            var unit = GetUnit(modelConnectorDescription.Unit);
            _modelDescription.ModelVariables.Add(item: variable);
            if(modelConnectorDescription.ConnectorType == ModelConnectorType.Output)
            {
                _modelDescription.ModelStructure.Outputs.Add(item: output);
            }
            // Deduplication goes by the connector's unit string. Three connectors in "m" give a
            // single "m" definition.
            if (_modelDescription.UnitDefinitions.All(predicate: el => el.Name != modelConnectorDescription.Unit))
            {
                _modelDescription.UnitDefinitions.Add(item: unit);
            }
        }

        private void AddMetaData(ModelDescriptionMetaData modelDescriptionMetaData)
        {
            _modelDescription.ModelName = modelDescriptionMetaData.FmuName;
            _modelDescription.Guid = modelDescriptionMetaData.Guid;
            _modelDescription.Description = modelDescriptionMetaData.FmuDescription;
            _modelDescription.Author = modelDescriptionMetaData.Author;
            _modelDescription.Version = modelDescriptionMetaData.Version;
            // UTC in the form FMI 2.0 asks for, YYYY-MM-DDThh:mm:ssZ.
            _modelDescription.GenerationDateAndTime = DateTime.UtcNow.ToString(format: "s") + "Z";

            _modelDescription.CoSimulation.ModelIdentifier = modelDescriptionMetaData.ModelIdentifier;
        }

        private void AddExperiment(ModelExperiment experiment)
        {
	        _modelDescription.DefaultExperiment.StartTime = experiment.StartTime;
	        _modelDescription.DefaultExperiment.StopTime = experiment.StopTime;
	        _modelDescription.DefaultExperiment.StepSize = experiment.StepSize;
		}

	    /// <summary>
	    /// Count + 1 is only correct while it is read before the variable is added.
	    /// </summary>
	    private int GetIndex() => _modelDescription.ModelVariables.Count + 1;
    }
}
