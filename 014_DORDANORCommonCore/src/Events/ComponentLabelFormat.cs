/*
 * Selects whether component labels show the Id or the Comment.
 */
namespace DORDANOR.Common.Core.Events
{
    public enum ComponentLabelFormat
    {
        Id,
        Comment
    }
}
