namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// A reason for reporting something.
    /// </summary>
    public enum ReportingReason
    {
        /// <summary>
        /// Default.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Data is missing in reference.
        /// </summary>
        MissingInReference = 1,
        /// <summary>
        /// Data is missing in target.
        /// </summary>
        MissingInTarget = 2,
        /// <summary>
        /// There is a difference between corresponding data.
        /// </summary>
        ValuesDifferent = 3
    }
}
