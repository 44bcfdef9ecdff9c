/*
 * Exposes one Microsoft.Win32 OpenFileDialog through IOpenFileDialogService. Every property reads
 * or writes the wrapped dialog directly. Settings made before ShowDialog, and results such as
 * FileName and FileNames read after it, therefore live on that single dialog instance. ShowDialog
 * attaches the dialog's FileOk event only for the length of the modal call and relays it through
 * the service's own FileOk event, so subscribers receive the same CancelEventArgs the dialog
 * raised.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using Dordanor.Fmu.Common.UiServices;

using Microsoft.Win32;

namespace HdmbComparer.UIServices
{
    public class OpenFileDialogService : IOpenFileDialogService
    {
        /// <summary>
        /// Created once in the constructor and reused for every ShowDialog call, so earlier
        /// settings and selections carry over until Reset is called.
        /// </summary>
        private readonly OpenFileDialog _openFileDialog;
        
        public OpenFileDialogService()
        {
            _openFileDialog = new OpenFileDialog();
        }


        /// <summary>
        /// Forwards the dialog as sender together with the original CancelEventArgs, so setting
        /// Cancel in a subscriber reaches the dialog itself.
        /// </summary>
        private void OpenFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            FileOk?.Invoke(sender, e);
        }

        public bool Multiselect
        {
            get { return _openFileDialog.Multiselect; }
            set { _openFileDialog.Multiselect = value; }
        }

        public bool ReadOnlyChecked
        {
            get { return _openFileDialog.ReadOnlyChecked; }
            set { _openFileDialog.ReadOnlyChecked = value; }
        }

        public bool ShowReadOnly
        {
            get { return _openFileDialog.ShowReadOnly; }
            set { _openFileDialog.ShowReadOnly = value; }
        }

        /// <summary>
        /// Only meaningful after ShowDialog has returned true, when FileName holds a selection.
        /// </summary>
        public Stream OpenFile()
        {
            return _openFileDialog.OpenFile();
        }

        /// <summary>
        /// Returns one stream per entry in FileNames, for use when Multiselect is on.
        /// </summary>
        public Stream[] OpenFiles()
        {
            return _openFileDialog.OpenFiles();
        }

        /// <summary>
        /// Resets the shared dialog's properties, which the next ShowDialog call will then use.
        /// </summary>
        public void Reset()
        {
            _openFileDialog.Reset();
        }

        public bool ValidateNames
        {
            get { return _openFileDialog.ValidateNames; }
            set { _openFileDialog.ValidateNames = value; }
        }

        public string Title
        {
            get { return _openFileDialog.Title; }
            set { _openFileDialog.Title = value; }
        }

        public bool RestoreDirectory
        {
            get { return _openFileDialog.RestoreDirectory; }
            set { _openFileDialog.RestoreDirectory = value; }
        }

        public string InitialDirectory
        {
            get { return _openFileDialog.InitialDirectory; }
            set { _openFileDialog.InitialDirectory = value; }
        }

        public int FilterIndex
        {
            get { return _openFileDialog.FilterIndex; }
            set { _openFileDialog.FilterIndex = value; }
        }

        public string Filter
        {
            get { return _openFileDialog.Filter; }
            set { _openFileDialog.Filter = value; }
        }

        /// <summary>
        /// Read-only; the dialog fills it when the user confirms a selection.
        /// </summary>
        public string[] FileNames
        {
            get { return _openFileDialog.FileNames; }
        }

        public string FileName
        {
            get { return _openFileDialog.FileName; }
            set { _openFileDialog.FileName = value; }
        }

        /// <summary>
        /// Same entries as FileNames, but with only the file names and no directory paths.
        /// </summary>
        public string[] SafeFileNames
        {
            get { return _openFileDialog.SafeFileNames; }
        }

        public IList<FileDialogCustomPlace> CustomPlaces
        {
            get { return _openFileDialog.CustomPlaces; }
            set { _openFileDialog.CustomPlaces = value; }
        }

        public string SafeFileName
        {
            get { return _openFileDialog.SafeFileName; }
        }

        public string DefaultExt
        {
            get { return _openFileDialog.DefaultExt; }
            set { _openFileDialog.DefaultExt = value; }
        }

        public bool CheckPathExists
        {
            get { return _openFileDialog.CheckPathExists; }
            set { _openFileDialog.CheckPathExists = value; }
        }

        public bool CheckFileExists
        {
            get { return _openFileDialog.CheckFileExists; }
            set { _openFileDialog.CheckFileExists = value; }
        }

        public bool AddExtension
        {
            get { return _openFileDialog.AddExtension; }
            set { _openFileDialog.AddExtension = value; }
        }

        public bool DereferenceLinks
        {
            get { return _openFileDialog.DereferenceLinks; }
            set { _openFileDialog.DereferenceLinks = value; }
        }

        /// <summary>
        /// Raised only while one of the ShowDialog methods is running, because the relay handler is
        /// attached just for that call.
        /// </summary>
        public event CancelEventHandler FileOk;
        public object Tag
        {
            get { return _openFileDialog.Tag; }
            set { _openFileDialog.Tag = value; }
        }

        /// <summary>
        /// The handler is attached before the modal call and detached after it, so repeated calls
        /// do not stack handlers on the shared dialog.
        /// </summary>
        public bool? ShowDialog()
        {
            _openFileDialog.FileOk += OpenFileDialog_FileOk;
            // Blocks until the dialog closes. Returns true when the user confirmed and false when
            // the user cancelled.
            var bln = _openFileDialog.ShowDialog();
            _openFileDialog.FileOk -= OpenFileDialog_FileOk;
            return bln;
        }

        /// <summary>
        /// Same attach, show and detach sequence as above, with the dialog owned by the given
        /// window.
        /// </summary>
        public bool? ShowDialog(Window owner)
        {
            _openFileDialog.FileOk += OpenFileDialog_FileOk;
            var bln = _openFileDialog.ShowDialog(owner);
            _openFileDialog.FileOk -= OpenFileDialog_FileOk;
            return bln;
        }
    }
}
