namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Event handler for a simple query.
    /// </summary>
    /// <param name="obj">The sending object.</param>
    /// <param name="e">The event args.</param>
    public delegate void JobEventHandler_QuerySimple(object obj, JobEventHandlerArgs_QuerySimple e);
}
