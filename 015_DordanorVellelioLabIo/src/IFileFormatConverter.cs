using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;

namespace Dordanor.VellelioLab.Io
{
    /// <summary>
    /// Maps a file binding back to the file format enum that ties it to its importer and loader
    /// types.
    /// </summary>
    public interface IFileFormatConverter
    {
        /// <summary>
        /// Converts the <paramref name="fileBinding"/> to its corresponding <see cref="FileFormat"/>.
        /// </summary>
        /// <param name="fileBinding">The item to convert into a file format.</param>
        /// <returns>The corresponding <see cref="FileFormat"/>.</returns>
        FileFormat Convert(FileBinding fileBinding);
    }
}
