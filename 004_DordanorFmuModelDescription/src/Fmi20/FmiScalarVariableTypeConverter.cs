using Dordanor.Net.Utilities.Converters;
using Dordanor.Fmu.ModelDescription.Fmi20.Types;
using Dordanor.Fmu.ModelDescription.ModelDefinition;

namespace Dordanor.Fmu.ModelDescription.Fmi20
{
	/// <inheritdoc />
	public class FmiScalarVariableTypeConverter : BijectiveTypeConverter<ModelConnectorDescription, FmiScalarVariable>
	{
		/// <summary>
		/// Null connectors are not considered equal to each other.
		/// </summary>
		public FmiScalarVariableTypeConverter() : base(equalWhenBothNull:false)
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
