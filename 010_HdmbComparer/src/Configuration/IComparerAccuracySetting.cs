/*
 * Describes one comparison accuracy setting: a unit category with its accuracy, zero threshold and
 * unit.
 */
namespace HdmbComparer.Configuration
{
    public interface IComparerAccuracySetting
    {
        string UnitCategory { get; set; }

        double Accuracy { get; set; }

        double ConsiderAsZeroThreshold { get; set; }

        string Unit { get; set; }
    }
}
