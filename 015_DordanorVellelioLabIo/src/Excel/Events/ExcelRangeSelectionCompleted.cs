/*
 * Prism event whose payload is the wizard's UserSelections holding the chosen ranges.
 */
using Dordanor.VellelioLab.Io.Excel.Data;
using Prism.Events;

namespace Dordanor.VellelioLab.Io.Excel.Events
{
    public class ExcelRangeSelectionCompleted : PubSubEvent<UserSelections>
    {
    }
}
