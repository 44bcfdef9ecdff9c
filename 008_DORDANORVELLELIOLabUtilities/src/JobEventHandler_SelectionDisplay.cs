/*
 * Event signature pairing a sender object with selection-display job arguments.
 */
namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public delegate void JobEventHandler_SelectionDisplay(object obj, JobEventHandlerArgs_SelectionDisplay e);
}
