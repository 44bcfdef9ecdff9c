/*
 * Prism event without payload, published just before a workbook import begins.
 */
using Prism.Events;

namespace Dordanor.VellelioLab.Io.Excel.Events
{
    public class ExcelFileImportStarted : PubSubEvent
    {
    }
}
