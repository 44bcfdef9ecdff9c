namespace Dordanor.Diagnostics
{
    /// <summary>
    /// The level of logging message.
    /// </summary>
    /// <remarks>
    /// Use <see cref="Dordanor.Diagnostics.LogLevel.Debug"/> for debugging only messages, or in release code for
    /// detailed logging of every step.
    /// Use <see cref="Dordanor.Diagnostics.LogLevel.Info"/> for information messages that point to general progress
    /// of the application during normal execution. Do NOT use for higher volume messages.
    /// Use <see cref="Dordanor.Diagnostics.LogLevel.Warn"/> for situations where something unexpected happened,
    /// but the code can continue normal operation
    /// Use <see cref="Dordanor.Diagnostics.LogLevel.Error"/> for other error conditions, where an operation has failed
    /// Use <see cref="Dordanor.Diagnostics.LogLevel.Fatal"/> for serious errors when the application is about to abort
    /// </remarks>
    public enum LogLevel : int
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}
