using Dordanor.Net.Utilities.Converters;
using Dordanor.Fmu.ModelDescription.Fmi20.Types;

namespace Dordanor.Fmu.ModelDescription.Units
{
    /// <inheritdoc />
    public class FmiUnitTypeConverter : BijectiveTypeConverter<UnitDescription, FmiUnit>
    {
        /// <summary>
        /// Converts unit descriptions to FMI units only, not back.
        /// </summary>
        public FmiUnitTypeConverter() : base(supportsConversionFromDestinationToSource:false)
        {
        }

        /// <inheritdoc />
        protected override FmiUnit Convert(UnitDescription unitDescription)
            => new FmiUnit
                {Name = unitDescription.Name,
                 BaseUnit = new FmiBaseUnit
                     {Ampere = unitDescription.Ampere,
                      Candela = unitDescription.Candela,
                      Kelvin = unitDescription.Kelvin,
                      Kilogramm = unitDescription.Kilogramm,
                      Seconds = unitDescription.Seconds,
                      Meter = unitDescription.Meter,
                      Mol = unitDescription.Mol,
                      Factor = unitDescription.Factor,
                      Offset = unitDescription.Offset
                     }
                };
    }
}
