namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Job event handler for check conditions.
    /// </summary>
    /// <param name="obj">The event source.</param>
    /// <param name="e">The event args.</param>
    public delegate void JobEventHandler_CanExecute(object obj, JobEventHandlerArgs_CanExecute e);
}
