/*
 * Defines the component type that CreateComponent returns for the "FW" type ID; it adds nothing to
 * its parts base class.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompAreaResistance : VizTypeVellelioCompParts
    {
        public VizTypeVellelioCompAreaResistance(string typeId, string componentId)
            : base(typeId, componentId)
        {
        }
    }
}
