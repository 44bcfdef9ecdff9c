/*
 * Prism event that FormatProviderWrapper publishes after an import, both on success and when it
 * fails.
 */
using Prism.Events;

namespace Dordanor.VellelioLab.Io.Excel.Events
{
    public class ExcelFileImportCompleted : PubSubEvent<ExcelFileImportCompletedEventArgs>
    {
    }
}
