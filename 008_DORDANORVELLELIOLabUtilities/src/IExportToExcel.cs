/*
 * Contract for objects that can report and perform export into an Excel workbook.
 */
using Excel = Microsoft.Office.Interop.Excel;

namespace DORDANOR.VELLELIO.Lab.Utilities
{

    public interface IExportToExcel
	{
		void ExportToExcel(Excel::Workbook wb, UniqueNameProvider nameProvider);

		bool CanExportToExcel();
	}

}
