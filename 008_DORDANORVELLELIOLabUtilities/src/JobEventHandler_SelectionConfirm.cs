/*
 * Event signature pairing a sender object with selection-confirm job arguments.
 */
namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public delegate void JobEventHandler_SelectionConfirm(object obj, JobEventHandlerArgs_SelectionConfirm e);
}
