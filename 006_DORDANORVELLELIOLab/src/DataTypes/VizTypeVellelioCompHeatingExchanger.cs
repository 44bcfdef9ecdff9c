namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Adds nothing to VizTypeVellelioCompCooler beyond its own type.
    /// </summary>
    public class VizTypeVellelioCompHeatingExchanger : VizTypeVellelioCompCooler
    {
        public VizTypeVellelioCompHeatingExchanger(string typeId, string componentId)
            : base(typeId, componentId)
        {
        }
    }
}
