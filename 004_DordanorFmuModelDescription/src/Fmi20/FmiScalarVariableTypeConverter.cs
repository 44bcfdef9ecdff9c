using Dordanor.Net.Utilities.Converters;
using Dordanor.Fmu.ModelDescription.Fmi20.Types;
using Dordanor.Fmu.ModelDescription.ModelDefinition;

namespace Dordanor.Fmu.ModelDescription.Fmi20
{
	/// <inheritdoc />
	public class FmiScalarVariableTypeConverter : BijectiveTypeConverter<ModelConnectorDescription, FmiScalarVariable>
	{
		/// <summary>
		/// Converts connectors to scalar variables only, not back.
		/// </summary>
		public FmiScalarVariableTypeConverter() : base(supportsConversionFromDestinationToSource:false)
		{
		}

		/// <inheritdoc />
		protected override FmiScalarVariable Convert(ModelConnectorDescription modelConnectorDescription)
			=> new FmiScalarVariable
				{Causality = modelConnectorDescription.ConnectorType == ModelConnectorType.Input ? "input" : "output",
				 Initial = modelConnectorDescription.ConnectorType == ModelConnectorType.Input ? null : "exact",
				 Description = modelConnectorDescription.Description,
				 Name = modelConnectorDescription.Name,
				 ValueReference = 0,
				 Value = new FmiReal
					 {StartValue = modelConnectorDescription.DefaultValue,
					  Unit = modelConnectorDescription.Unit
					 }
				};
	}
}
