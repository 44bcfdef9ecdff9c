/*
 * A water cooler component that only forwards both ids to its cooler base.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompWaterCooler : VizTypeVellelioCompCooler
    {

        public VizTypeVellelioCompWaterCooler(string typeId, string componentId) :
            base(typeId, componentId)
        {
        }
        
    }
}
