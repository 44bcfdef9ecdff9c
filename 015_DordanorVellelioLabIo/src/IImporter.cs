using System.Collections.Generic;
using System.ComponentModel;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;
// ReSharper disable UnusedMemberInSuper.Global
#pragma warning disable 67

namespace Dordanor.VellelioLab.Io
{
    /// <summary>
    /// Enumeration describing an error when importing data.
    /// </summary>
    public enum ImportIssue
    {
        /// <summary> The file to import is already part of the project. </summary>
        FileAlreadyInProject,

        /// <summary> The file to import is not readable (no file present we have no permission or it is in use).</summary>
        ReadError
    }

    /// <summary>
    /// Method that can subscribe to the <see cref="IImporter.ImportIssueOccurred"/> event.
    /// </summary>
    /// <param name="sender">The sender which occured.</param>
    /// <param name="args">The <see cref="ImportIssueEventArgs"/>.</param>
    public delegate void ImportIssueEventHandler(object sender, ImportIssueEventArgs args);

    /// <summary>
    /// Method that can subscribe to the <see cref="IImporter.ProgressCompleted"/> event, that gets occured
    /// when the import process has been completed (successfully or not).
    /// </summary>
    /// <param name="sender">The event sender object which raised the <see cref="IImporter.ProgressCompleted"/> event.</param>
    /// <param name="e">The <see cref="ImportCompletedEventArgs"/>.</param>
    public delegate void ImportCompletedEventHandler(object sender, ImportCompletedEventArgs e);

    /// <summary>
    /// Defines an interface for a importer, that can import filebindings. The progress of the import process is reported to the user through the
    /// <see cref="ProgressChanged"/>, <see cref="ProgressCompleted"/> and <see cref="ImportIssueOccurred"/> events. 
    /// </summary>
    public interface IImporter
    {
        /// <summary>
        /// Imports the TableBindings for one specific fileformat.
        /// </summary>
        /// <param name="fileBindings">The file bindings to import.</param>
        void Import(IList<FileBinding> fileBindings);

        /// <summary>
        /// Query the file bindings (the table bindingd inside a file binding resepectively)
        /// that shall be imported. Use this method to start the import process, which should then
        /// call the <see cref="Import"/> method for importing the file bindings.
        /// </summary>
        void QueryFileBindings();

        /// <summary>
        /// Gets occurred when the import process reports a progress change.
        /// </summary>
        event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Gets occurred when the import process has been completed (successfully or not).
        /// </summary>
        event ImportCompletedEventHandler ProgressCompleted;

        /// <summary>
        /// Gets occurred when an issue occurs while importing the file bindings.
        /// </summary>
        event ImportIssueEventHandler ImportIssueOccurred;
    }
}
