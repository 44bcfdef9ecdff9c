using DORDANOR.VELLELIO.Lab.DataTypes;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Event handler for component selection.
    /// </summary>
    /// <param name="obj">The event source.</param>
    /// <param name="e">The event parameters.</param>
    public delegate void JobEventHandler_Selection(object obj, JobEventHandlerArgs_Selection e);
}
