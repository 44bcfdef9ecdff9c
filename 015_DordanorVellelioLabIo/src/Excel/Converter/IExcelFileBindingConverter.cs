using Dordanor.VellelioLab.Io.Excel.Data;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;

namespace Dordanor.VellelioLab.Io.Excel.Converter
{
    /// <summary>
    /// Provides a method to convert a set of <see cref="IUserSelections"/> to an excel <see cref="FileBinding"/>.
    /// </summary>
    public interface IExcelFileBindingConverter
    {
        /// <summary>
        /// Converts the <see cref="IUserSelections"/> to an excel <see cref="FileBinding"/>.
        /// </summary>
        /// <param name="userSelections">The <see cref="IUserSelections"/> to convert.</param>
        /// <returns>The newly generated excel <see cref="FileBinding"/> object.</returns>
        ExcelFileBinding Convert(IUserSelections userSelections);
    }
}
