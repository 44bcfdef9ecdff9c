namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// A read only document repository.
    /// </summary>
    public interface IReadOnlyDocumentRepository
    {
        /// <summary>
        ///     Checks if the specified file is already in the data cash.
        /// </summary>
        /// <returns><c>true</c> if the file is already loaded, <c>false</c> if it is not.</returns>
        /// <param name="fileName">File name.</param>
        bool ContainsFile(string fileName);
    }
}
