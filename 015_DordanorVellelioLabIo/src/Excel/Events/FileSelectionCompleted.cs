/*
 * Prism event carrying the chosen Excel file name and a cancelled flag.
 */
using Prism.Events;

namespace Dordanor.VellelioLab.Io.Excel.Events
{
    public class FileSelectionCompleted : PubSubEvent<FileSelectionCompletedEventArgs>
    {
    }
}
