using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;

namespace Dordanor.VellelioLab.Io
{
    /// <summary>
    /// Instantiates objects of a known <see cref="FileBinding"/>-type.
    /// </summary>
    public interface IFileBindingFactory
    {
        /// <summary>
        /// Creates a suitable file binding based on the given filename.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        FileBinding Create(string filename);
    }
}
