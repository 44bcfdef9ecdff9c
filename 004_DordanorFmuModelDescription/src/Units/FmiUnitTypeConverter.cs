using Dordanor.Net.Utilities.Converters;
using Dordanor.Fmu.ModelDescription.Fmi20.Types;

namespace Dordanor.Fmu.ModelDescription.Units
{
    /// <inheritdoc />
    public class FmiUnitTypeConverter : BijectiveTypeConverter<UnitDescription, FmiUnit>
    {
        /// <summary>
        /// With equalWhenBothNull set to false, two null values are not treated as equal.
        /// </summary>
        public FmiUnitTypeConverter() : base(equalWhenBothNull:false)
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
