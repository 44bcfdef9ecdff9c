using System.Collections.Generic;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;

namespace Dordanor.VellelioLab.Io.Excel.Events
{
    /// <summary>
    /// Event arguments containing information after the user excel importet wizard has been finished.
    /// </summary>
    public class ImportWizardCompletedEventArgs
    {
        /// <summary>
        /// The user token of the async method, e.g. to distinguish between multiple
        /// call that for example rise the event concurrently.
        /// </summary>
        public object UserState;

        /// <summary>
        /// All previously imported excel file bindings by means of the import wizard.
        /// </summary>
        public IList<FileBinding> FileBindings;

        /// <summary>
        /// Boolean value indicating whether the user closed the wizard without importing any excel files.
        /// </summary>
        public bool Cancelled;
    }
}
