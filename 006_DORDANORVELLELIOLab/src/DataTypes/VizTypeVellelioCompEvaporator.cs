/*
 * Heat exchanger component subtype that only passes its type and component IDs to its base.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompEvaporator : VizTypeVellelioCompClimaCrossHeatEx
    {
        public VizTypeVellelioCompEvaporator(string typeId, string componentId)
            : base(typeId, componentId)
        {
        }
    }
}
