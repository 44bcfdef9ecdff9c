namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Delegate for document refresh event.
    /// </summary>
    /// <param name="obj">The project manager.</param>
    /// <param name="e">The document refresh event args.</param>
    public delegate void JobEventHandler_RefreshDocuments(object obj, JobEventHandlerArgs_RefreshDocuments e);
}
