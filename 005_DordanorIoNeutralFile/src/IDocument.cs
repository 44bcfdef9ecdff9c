namespace Dordanor.Io.NeutralFile {
    public interface IDocument {
        /// <summary>
        /// Gets the root group of the document.
        /// </summary>
        IObjectGroup Root { get; }

        /// <summary>
        /// Saves the document to the specified file path.
        /// </summary>
        /// <param name="filePath">The path to serialize the NDF document to.</param>
        void SaveTo(string filePath);
    }
}
