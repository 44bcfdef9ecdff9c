namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Job event handler for data related events.
    /// </summary>
    /// <param name="obj">The jobs sending this event.</param>
    /// <param name="e">The event args.</param>
    public delegate void JobEventHandler_DataJobs(object obj, JobEventHandlerArgs_DataJobs e);
}
