using System;
using System.Collections.Generic;
using DORDANOR.VELLELIO.Lab.DataTypes;

namespace Dordanor.VellelioLab.Io
{
    /// <summary>
    /// Arguments of the importer's ProgressCompleted event, raised once at the end of each Import
    /// call.
    /// </summary>
    public class ImportCompletedEventArgs
    {
        /// <summary>
        /// get or set whether the background task was cancelled
        /// </summary>
        public bool Cancelled { get; set; }

        /// <summary>
        /// get or set the error that occurred during the background task
        /// </summary>
        public Exception Error { get; set; }

        /// <summary>
        /// Holds only the documents that loaded; skipped files and files that kept failing to read
        /// leave no entry.
        /// </summary>
        public IList<VizDocument> LoadedDocuments { get; set; }
    }
}
