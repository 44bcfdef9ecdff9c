using System;
using System.Windows.Forms;

namespace Dordanor.Fmu.Common.UiServices
{
   /// <summary>
   /// Implements a service over FolderBrowserDialog which will be used by MVVM. FolderBrowserDialog
   /// represents a standard Windows Form control.
   /// </summary>
   public class FolderBrowserDialogService : IFolderBrowserDialogService
   {
      /// <summary>
      /// Constructs the FolderBrowserDialogService object
      /// </summary>
      public FolderBrowserDialogService()
      {
         _folderBrowserDialog = new FolderBrowserDialog();
      }

      /// <summary>
      /// Gets/Sets a value indicating whether "New Folder" button
      /// appears in the folder browser dialog.
      /// </summary>
      public bool ShowNewFolderButton
      {
         get => _folderBrowserDialog.ShowNewFolderButton;
         set => _folderBrowserDialog.ShowNewFolderButton = value;
      }

      /// <summary>
      /// Gets/Sets the path selected by the user.
      /// </summary>
      public string SelectedPath
      {
         get => _folderBrowserDialog.SelectedPath;
         set => _folderBrowserDialog.SelectedPath = value;
      }

      /// <summary>
      /// Gets/Sets the root folder where the browsing starts from
      /// </summary>
      public Environment.SpecialFolder RootFolder { get => _folderBrowserDialog.RootFolder; set => _folderBrowserDialog.RootFolder = value; }

      /// <summary>
      /// Gets/Sets the descriptive text displayed above the tree
      /// view control in the dialog box.
      /// </summary>
      public string Description { get => _folderBrowserDialog.Description; set => _folderBrowserDialog.Description = value; }

      /// <summary>
      /// Event raised when the user clicks the Help button on a dialog box.
      /// </summary>
      public event EventHandler HelpRequest;

      /// <summary>
      /// Resets all properties to their default values.
      /// </summary>
      public void Reset()
      {
         _folderBrowserDialog.Reset();
      }

      /// <summary>
      /// Stores arbitrary data associated with the FolderBrowserDialog.
      /// </summary>
      public object Tag { get => _folderBrowserDialog.Tag; set => _folderBrowserDialog.Tag = value; }

      /// <summary>
      /// Runs a dialog box with a default owner.
      /// </summary>
      public DialogResult ShowDialog()
      {
         // The handler is attached only while the dialog is open and is detached afterwards, so a
         // reused dialog does not raise HelpRequest twice.
         _folderBrowserDialog.HelpRequest += FolderBrowserDialog_HelpRequest;
         var result = _folderBrowserDialog.ShowDialog();
         _folderBrowserDialog.HelpRequest -= FolderBrowserDialog_HelpRequest;
         return result;
      }

      private void FolderBrowserDialog_HelpRequest(object sender, EventArgs e)
      {
         // The original sender, the inner dialog, is forwarded rather than this service.
         HelpRequest?.Invoke(sender, e);
      }

      /// <summary>
      /// Runs a dialog box with the specified owner.
      /// </summary>
      public DialogResult ShowDialog(IWin32Window owner)
      {
         // Uses the same attach and detach pattern as the overload without an owner.
         _folderBrowserDialog.HelpRequest += FolderBrowserDialog_HelpRequest;
         var result = _folderBrowserDialog.ShowDialog(owner);
         _folderBrowserDialog.HelpRequest -= FolderBrowserDialog_HelpRequest;
         return result;
      }

      #region Private members
      /// <summary>
      /// One dialog instance lives for the lifetime of the service, so settings carry over between
      /// ShowDialog calls until Reset is called.
      /// </summary>
      private readonly FolderBrowserDialog _folderBrowserDialog;
      #endregion //Private members
   }
}
