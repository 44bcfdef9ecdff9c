using System.Collections.Generic;
using System.Drawing;

namespace Dordanor.VellelioLab.Io
{
    /// <summary>
    /// Represents a file format, e.g., Microsoft Excel .xlsx files or HDMB simple binary format. A file format provides
    /// a description what it actually represents, a UI relevant icon and information what kind of files it is expected to handle.
    /// Furthermore, it provides information how to show the appropriate open file dialog.
    /// </summary>
    public class FileFormat
    {
        private readonly System.Func<string>              _displayNameResolveAction;
        private          string                           _displayName;

        /// <summary>
        /// Extensions must use the form Path.GetExtension returns, e.g. ".xlsx", or lookups by
        /// extension will not find this format.
        /// </summary>
        public FileFormat(System.Func<string>displayNameResolveAction, Icon icon, IEnumerable<string> supportedFileExtensions, string fileDialogFilter)
        {
            _displayNameResolveAction  = displayNameResolveAction;
            Icon                 = icon;
            SupportedFileExtensions = supportedFileExtensions;
            FileDialogFilter = fileDialogFilter;
        }

        /// <summary>
        /// Resolved on first read and then cached. A null or empty result is not cached, so the
        /// resolver runs again on every read until it returns text.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(_displayName) == true)
                {
                    _displayName = _displayNameResolveAction.Invoke();
                }

                return _displayName;
            }
        }

        public Icon Icon { get; }

        public IEnumerable<string> SupportedFileExtensions { get; }

        public string FileDialogFilter { get; }


        /// <summary>
        /// Converts this instance to its string representation
        /// </summary>
        /// <returns>The string representation of this instance.</returns>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
