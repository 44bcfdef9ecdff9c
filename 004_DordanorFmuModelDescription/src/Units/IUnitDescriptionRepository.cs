/*
 * Looks up a unit description by its unit name.
 */
namespace Dordanor.Fmu.ModelDescription.Units
{
    public interface IUnitDescriptionRepository
    {
        UnitDescription GetUnitDescription(string unitName);
    }
}
