/*
 * Asks the user for file bindings by showing the Excel import wizard as a modal dialog owned by
 * the main window, and disposes the window once it closes.
 */
using Dordanor.VellelioLab.Io.Excel;
using Unity;

namespace Dordanor.VellelioLab.Io.Excel
{
    public class ExcelImporter : Importer
    {
        public ExcelImporter(IUnityContainer unityContainer, FileFormat supportedFileFormat) : base(unityContainer, supportedFileFormat) { }

        public override void QueryFileBindings()
        {
            using (var view = UnityContainer.Resolve<ExcelImportWizardWindow>())
            {
                view.Owner = System.Windows.Application.Current.MainWindow;
                view.ShowDialog();
            }
        }
    }
}
