namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class JobEventHandlerArgs_SelectionDisplay : DORDANOR.VELLELIO.Lab.DataTypes.JobEventHandlerArgs_Selection
    {
        private DataViewType _displayType;

        public JobEventHandlerArgs_SelectionDisplay()
        {
            // Starts with an empty selection so handlers can add to it without a null check.
            Selection = new DataTypes.VizTypeSelection();
        }

        /// <summary>
        /// Gets or sets the type of the data view, into that is displayed the selection
        /// </summary>
        /// <value>The type of the display.</value>
        public DataViewType DisplayType
        {
            get { return _displayType; }
            set { _displayType = value; }
        }
        /// <summary>
        /// Gets or sets the selection.
        /// </summary>
        /// <value>The selection.</value>
        public DORDANOR.VELLELIO.Lab.DataTypes.VizTypeSelection Selection { get; set; }
    }

    public class JobEventHandlerArgs_SelectionConfirm : DataTypes.JobEventHandlerArgs_Selection
    {
        private bool _ok = true;

        public JobEventHandlerArgs_SelectionConfirm()
        { }

        public bool Ok
        {
            get { return _ok; }
            // Ok can only go from true to false: once any handler sets false, later true values
            // cannot undo it.
            set { _ok &= value; }
        }
    }
}
