/*
 * Another fan component subtype, identical in behavior to the fan base it extends.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompMFan : VizTypeVellelioCompFan
    {
        public VizTypeVellelioCompMFan(string typeId, string componentId)
            : base(typeId, componentId)
        {
        }
    }
}
