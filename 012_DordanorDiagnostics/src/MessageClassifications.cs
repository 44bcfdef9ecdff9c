using System;

namespace Dordanor.Diagnostics
{
    /// <summary>
    /// Each value is a separate bit so they can be combined; None (zero) carries no classification.
    /// </summary>
    [Flags]
    public enum MessageClassifications
    {
        None = 0,
        Default = 1,
        Notification = 2,
        ProgressOutline = 4,
        ProgressDetails = 8,
        Alert = 16,
        /// <summary>
        /// The callback target skips messages carrying this flag.
        /// </summary>
        System = 32,
        StatusBar = 64,
    }
}
