namespace Dordanor.Io.NeutralFile {
    public interface IDocumentObject {

        /// <summary>
        /// Gets the designator that identifies the NDF document object.
        /// </summary>
        string Designator { get; }

        /// <summary>
        /// The one based line number where the object is stored in the NDF file.
        /// </summary>
        int LineNumber { get; set; }

        /// <summary>
        /// Formats the NDF document object.
        /// </summary>
        /// <returns>Formatted string</returns>
        string Format();
    }
}
