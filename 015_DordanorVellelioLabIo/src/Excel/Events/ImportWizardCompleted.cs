/*
 * Prism event carrying the wizard's resulting file bindings and a cancelled flag.
 */
using Prism.Events;

namespace Dordanor.VellelioLab.Io.Excel.Events
{
    public class ImportWizardCompleted : PubSubEvent<ImportWizardCompletedEventArgs>
    {
    }
}
