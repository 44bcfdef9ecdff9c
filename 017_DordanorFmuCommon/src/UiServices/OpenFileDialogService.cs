using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using System.Windows;

namespace Dordanor.Fmu.Common.UiServices
{
   /// <summary>
   /// Implemented a service over OpenFileDialog which will be used by MVVM.
   /// </summary>
   public class OpenFileDialogService : IOpenFileDialogService
   {
      /// <summary>
      /// Forwards the original sender and the same CancelEventArgs, so a subscriber that sets
      /// Cancel keeps the dialog open.
      /// </summary>
      private void OpenFileDialog_FileOk(object sender, CancelEventArgs e)
      {
         FileOk?.Invoke(sender, e);
      }

      /// <summary>
      /// Constructs the OpenFileDialogService object
      /// </summary>
      public OpenFileDialogService()
      {
         // This is the WPF OpenFileDialog from Microsoft.Win32, not the Windows Forms one; one
         // instance keeps its settings across calls.
         _openFileDialog = new OpenFileDialog();
      }

      #region Interface members

      /// <summary>
      /// Gets/Sets a value indicating whether multiple files can be selected in a FileOpenDlg.
      /// </summary>
      public bool Multiselect { get => _openFileDialog.Multiselect; set => _openFileDialog.Multiselect = value; }

      /// <summary>
      /// Gets/Sets a value indicating whether the read-only box is selected.
      /// </summary>
      public bool ReadOnlyChecked { get => _openFileDialog.ReadOnlyChecked; set => _openFileDialog.ReadOnlyChecked = value; }

      /// <summary>
      /// Gets/Sets a value indicating whether the read-only box is shown.
      /// </summary>
      public bool ShowReadOnly { get => _openFileDialog.ShowReadOnly; set => _openFileDialog.ShowReadOnly = value; }

      /// <summary>
      /// Event raised when the user clicks on the Open button.
      /// </summary>
      public event CancelEventHandler FileOk;

      /// <summary>
      /// Opens the selected file with read-only permission.
      /// </summary>
      public Stream OpenFile()
      {
         // Opens only the first selected file; use OpenFiles when Multiselect is on.
         return _openFileDialog.OpenFile();
      }

      /// <summary>
      /// Opens all selected files with read-only permissions.
      /// </summary>
      public Stream[] OpenFiles()
      {
         return _openFileDialog.OpenFiles();
      }

      /// <summary>
      /// Resets all properties to their default values.
      /// </summary>
      public void Reset()
      {
         _openFileDialog.Reset();
      }

      /// <summary>
      /// Gets/Sets a value indicating whether the dialog box accepts only valid Win32 file names.
      /// </summary>
      public bool ValidateNames { get => _openFileDialog.ValidateNames; set => _openFileDialog.ValidateNames = value; }

      /// <summary>
      /// Gets/Sets the file dialog box title.
      /// </summary>
      public string Title { get => _openFileDialog.Title; set => _openFileDialog.Title = value; }

      /// <summary>
      /// Gets/Sets a value indicating whether the dialog box restores the current directory before closing.
      /// </summary>
      public bool RestoreDirectory { get => _openFileDialog.RestoreDirectory; set => _openFileDialog.RestoreDirectory = value; }

      /// <summary>
      /// Gets/Sets the initial directory displayed by the file dialog box.
      /// </summary>
      public string InitialDirectory { get => _openFileDialog.InitialDirectory; set => _openFileDialog.InitialDirectory = value; }

      /// <summary>
      /// Gets/Sets the index of the filter currently selected in the file dialog box.
      /// </summary>
      public int FilterIndex { get => _openFileDialog.FilterIndex; set => _openFileDialog.FilterIndex = value; }

      /// <summary>
      /// Gets/Sets the current file name filter string, which determines the choices
      /// that appear in the "Save as file type" or "Files of type" box in the dialog box.
      /// </summary>
      public string Filter { get => _openFileDialog.Filter; set => _openFileDialog.Filter = value; }

      /// <summary>
      /// Gets all file names from the OpenFileDlg as an array.
      /// </summary>
      public string[] FileNames => _openFileDialog.FileNames;

      /// <summary>
      /// Gets/Sets a string containing the full path of the file selected in a FileDlg.
      /// </summary>
      public string FileName { get => _openFileDialog.FileName; set => _openFileDialog.FileName = value; }

      /// <summary>
      /// Gets an array of file names for all selected files.
      /// </summary>
      public string[] SafeFileNames => _openFileDialog.SafeFileNames;

      /// <summary>
      /// Gets/Sets the places (folders) that appear in the common file dialog box, in addition to the standard places.
      /// </summary>
      public IList<FileDialogCustomPlace> CustomPlaces { get => _openFileDialog.CustomPlaces; set => _openFileDialog.CustomPlaces = value; }

      /// <summary>
      /// Gets the file name and its extension.
      /// </summary>
      public string SafeFileName => _openFileDialog.SafeFileName;

      /// <summary>
      /// Gets/Sets the default file name extension.
      /// </summary>
      public string DefaultExt { get => _openFileDialog.DefaultExt; set => _openFileDialog.DefaultExt = value; }

      /// <summary>
      /// Gets/Sets a value indicating whether the dialog box displays a warning if the user specifies a path that does not exist.
      /// </summary>
      public bool CheckPathExists { get => _openFileDialog.CheckPathExists; set => _openFileDialog.CheckPathExists = value; }

      /// <summary>
      /// Gets/Sets a value indicating whether the dialog box displays a warning if the user specifies a file name that does not exist.
      /// </summary>
      public bool CheckFileExists { get => _openFileDialog.CheckFileExists; set => _openFileDialog.CheckFileExists = value; }

      /// <summary>
      /// Gets/Sets a value indicating whether the dialog box automatically
      /// adds an extension to a file name if the user omits the extension
      /// when typing the file name.
      /// </summary>
      public bool AddExtension { get => _openFileDialog.AddExtension; set => _openFileDialog.AddExtension = value; }

      /// <summary>
      /// Gets/Sets a value indicating whether the dialog box returns
      /// the location of the file referenced by the shortcut or whether
      /// it returns the location of the shortcut (.lnk).
      /// </summary>
      public bool DereferenceLinks { get => _openFileDialog.DereferenceLinks; set => _openFileDialog.DereferenceLinks = value; }

      /// <summary>
      /// Hooks OpenFileDialog.FileOk event
      /// </summary>
      public Nullable<bool> ShowDialog()
      {
         // FileOk is forwarded only while the dialog is shown, which stops duplicate subscriptions
         // from building up over repeated calls.
         _openFileDialog.FileOk += OpenFileDialog_FileOk;
         // The result is true on OK and false on cancel; the null case comes from the WPF
         // signature.
         var result = _openFileDialog.ShowDialog();
         _openFileDialog.FileOk -= OpenFileDialog_FileOk;
         return result;
      }

      /// <summary>
      /// Hooks OpenFileDialog.FileOk event
      /// </summary>
      public Nullable<bool> ShowDialog(Window owner)
      {
         // Uses the same attach and detach pattern, with the dialog made modal to the owner
         // window.
         _openFileDialog.FileOk += OpenFileDialog_FileOk;
         var result = _openFileDialog.ShowDialog(owner);
         _openFileDialog.FileOk -= OpenFileDialog_FileOk;
         return result;
      }

      /// <summary>
      /// Stores an arbitrary object which is associated with the file dialog.
      /// </summary>
      public object Tag { get => _openFileDialog.Tag; set => _openFileDialog.Tag = value; }
      #endregion //Interface members

      #region Private members
      /// <summary>
      /// Every property on this service reads and writes this one instance, so values set earlier
      /// persist until Reset is called.
      /// </summary>
      private readonly OpenFileDialog _openFileDialog;
      #endregion //Private members
   }

}
