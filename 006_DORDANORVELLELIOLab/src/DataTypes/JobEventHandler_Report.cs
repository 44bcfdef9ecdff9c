using DORDANOR.VELLELIO.Lab.DataTypes;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Delegate for progress information.
    /// </summary>
    /// <param name="percentage">Current progress in percent.</param>
    /// <param name="text">Text information.</param>
    public delegate void ProgressInfoHandler(long percentage, string text);

    /// <summary>
    /// Delegate for job report information.
    /// </summary>
    /// <param name="obj">The object which fired the event.</param>
    /// <param name="e">The event parameters.</param>
    public delegate void JobEventHandler_Report(object obj, JobEventHandlerArgs_Report e);
}
