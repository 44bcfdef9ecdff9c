namespace DORDANOR.VELLELIO.Interfaces.VellelioAnalysisControl
{
    /// <summary>
    /// Values are single bits, so classifications can be combined as flags.
    /// </summary>
    public enum MessageClassification : uint
    {
        /// <summary>
        /// This message has no classification. It should be exposed in any case.
        /// </summary>
        None = 0x1,

        /// <summary>
        /// This message is a notification. It is not directly an error.
        /// </summary>
        Notification = 0x2,

        ProgressOutline = 0x4,

        ProgressDetails = 0x8,

        Alert = 0x10,

        System = 0x20
    }

    public enum MessageSeverity : uint
    {
        /// <summary>
        /// Numbering starts at 2, and a higher number means a more severe message.
        /// </summary>
        Info = 2,
        Warning = 3,
        Error = 4,
        Fatal = 5
    }
}
