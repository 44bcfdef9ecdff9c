using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;

namespace Dordanor.VellelioLab.Io
{
    /// <summary>
    /// Instantiates objects of a known <see cref="IImporter"/>-type.
    /// </summary>
    public interface IImporterFactory
    {
        /// <summary>
        /// Creates the <see cref="IImporter"/> type for the given <see cref="FileBinding"/>-Type.
        /// </summary>
        /// <param name="fileFormat">The file format of the file to import.</param>
        /// <returns></returns>
        IImporter Create(FileFormat fileFormat);
    }
}
