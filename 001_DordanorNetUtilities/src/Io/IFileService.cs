namespace Dordanor.Net.Utilities.Io
{
    /// <summary>
    /// Reads and writes whole objects to files.
    /// </summary>
    public interface IFileService
    {
        /// <summary>
        /// Deserializes the content of a given file.
        /// </summary>
        /// <typeparam name="T">Target type</typeparam>
        /// <param name="filePath">target file name</param>
        /// <returns>deserialized instance of T</returns>
        T Deserialize<T>(string filePath);

        /// <summary>
        /// Serializes a given type instance into a file
        /// </summary>
        /// <typeparam name="T">the object parameter type</typeparam>
        /// <param name="filePath">the target file destination</param>
        /// <param name="data">the source object</param>
        void Serialize<T>(string filePath, T data);
    }
}
