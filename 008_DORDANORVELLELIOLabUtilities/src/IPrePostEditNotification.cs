using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public interface IPrePostEditNotification
    {
        /// <summary>
        /// Notifies an object right before it is going to be edited 
        /// </summary>
        event ItemEditHandler PreEdit;
        /// <summary>
        /// Notifies an object right after it has been edited. 
        /// </summary>
        event ItemEditHandler PostEdit;

        /// <summary>
        /// Raise PreEdit and PostEdit respectively. Call them as a pair around each edit so that
        /// listeners see both sides of the change.
        /// </summary>
        void OnPreEdit(EventArgsItemEdit e);
        void OnPostEdit(EventArgsItemEdit e);
    }


}
