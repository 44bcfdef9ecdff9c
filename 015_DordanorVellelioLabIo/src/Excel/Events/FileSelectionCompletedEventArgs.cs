namespace Dordanor.VellelioLab.Io.Excel.Events
{
    /// <summary>
    /// When Cancelled is true, FileName may not hold a usable path.
    /// </summary>
    public class FileSelectionCompletedEventArgs
    {
        /// <summary>
        /// Gets or sets the excel file name that was selected by the user.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the file selection
        /// was cancelled by the user.
        /// </summary>
        public bool Cancelled { get; set; }
    }
}
