/*
 * Fan component subtype with no members of its own; all behavior comes from its fan base.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompEFan : VizTypeVellelioCompFan
    {
        public VizTypeVellelioCompEFan(string typeId, string componentId)
            : base(typeId, componentId)
        {
        }
    }
}
