namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Visualiser buttons that need to be changed in their enabled state
    /// when the user makes a selection.
    /// </summary>
    public enum VizButton
    {
        /// <summary>
        /// Create a new doc.
        /// </summary>
        NewProject,

        /// <summary>
        /// Open an existing doc.
        /// </summary>
        OpenProject,

        /// <summary>
        /// Open a data file.
        /// </summary>
        OpenDataFile,

        /// <summary>
        /// Save the selected doc.
        /// </summary>
        SaveProject,

        /// <summary>
        /// Save the selected doc under a new name.
        /// </summary>
        SaveAsProject,

        /// <summary>
        /// Close the selected doc.
        /// </summary>
        Close
    }
}
