using System;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// In 0D environment a HEX component has a fixed inner and outer face.
    /// </summary>
    [Serializable]
    public enum HeatExchangerSide
    {
        /// <summary>
        /// The inner and outer faces are fixed in 0D, as the summary above says.
        /// </summary>
        Inner,
        Outer
    }
}
