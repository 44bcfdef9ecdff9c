namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Delegate for handling job events.
    /// </summary>
    /// <param name="obj">The object which fired the event.</param>
    /// <param name="e">The event parameters.</param>
    public delegate void JobEventHandler(object obj, JobEventHandlerArgs_Base e);
}
