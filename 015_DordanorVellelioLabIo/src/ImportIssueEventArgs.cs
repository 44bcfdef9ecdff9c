namespace Dordanor.VellelioLab.Io
{
    // supplies information on problems that occurred during import of files
    // this relates to problems prior to the actual start of the loading/loaded processes
    // e.g. detected file is not readable or the filename has already been imported
    public class ImportIssueEventArgs
    {
        /// <summary>
        /// Handled false skips the file. For FileAlreadyInProject, true imports it anyway. For
        /// ReadError, true with an AlternativeFilename retries with that file, and true without one
        /// skips it.
        /// </summary>
        public ImportIssue Issue;
        public string FileName;
        // the handler can signal that it has finished notification so that the client can continue
        public bool Handled;
        // the handler can offer another filename to be loaded if required
        public string AlternativeFilename;
    }
}
