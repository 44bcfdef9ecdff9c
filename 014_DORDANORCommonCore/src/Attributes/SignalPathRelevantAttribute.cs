using System;

namespace DORDANOR.Common.Core.Attributes
{
    /// <summary>
    /// Properties decorated with this attribute are
    /// used for the path handling.
    /// </summary>
    public class SignalPathRelevantAttribute : Attribute
    {
        /// <summary>
        /// Marker only; it has no data.
        /// </summary>
        public SignalPathRelevantAttribute() { }
    }
}
