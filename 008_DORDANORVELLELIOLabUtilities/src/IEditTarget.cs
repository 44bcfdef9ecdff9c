/*
 * Edit-target contract: adds edit-request and input-validation events, each with a raiser method,
 * to the inherited pre- and post-edit notifications.
 */
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public delegate void ItemEditHandler(object sender, EventArgsItemEdit e);

    public interface IEditTarget : IPrePostEditNotification
    {
        event ItemEditHandler RequestEdit;

        event ItemEditHandler ValidateInput;

        void OnRequestEdit(EventArgsItemEdit e);

        void OnValidateInput(EventArgsItemEdit e);
    }
}
