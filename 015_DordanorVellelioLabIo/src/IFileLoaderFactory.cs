using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;

namespace Dordanor.VellelioLab.Io
{
    /// <summary>
    /// Instantiates objects of a known <see cref="IFileLoaderAsync"/>-type.
    /// </summary>
    public interface IFileLoaderFactory
    {
        /// <summary>
        /// Creates the <see cref="IFileLoaderAsync"/> type for the given <see cref="FileBinding"/>-Type.
        /// </summary>
        /// <param name="fileFormat">The file format of the file to import.</param>
        /// <returns></returns>
        IFileLoaderAsync Create(FileFormat fileFormat);
    }
}
