/*
 * Unit metadata for a value: a unit, two extra unit info strings and a unit group.
 */
namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbBaseTypeValue
    {
        string Unit { get; set; }

        string UnitInfo1 { get; set; }

        string UnitInfo2 { get; set; }

        string UnitGroup { get; set; }
    }
}
