/*
 * Cooler component subtype that adds nothing; all per-part data handling comes from the cooler
 * base.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompOilChargeAirCooler : VizTypeVellelioCompCooler
    {
        public VizTypeVellelioCompOilChargeAirCooler(string typeId, string componentId)
            : base(typeId, componentId)
        {
        }
    }
}
