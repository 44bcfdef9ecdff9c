namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Condenser component; it adds nothing to the shared cross heat exchanger behaviour.
    /// </summary>
    public class VizTypeVellelioCompCondenser : VizTypeVellelioCompClimaCrossHeatEx
    {
        /// <summary>
        /// Creates component
        /// </summary>
        /// <param name="typeId">viz base type id (not node id)</param>
        /// <param name="componentId">viz admin component identification</param>
        public VizTypeVellelioCompCondenser(string typeId, string componentId)
            : base(typeId, componentId)
        {
        }
    }
}
