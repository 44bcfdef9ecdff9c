namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Values are powers of two, so they can be combined as flags.
    /// </summary>
    public enum MediumType
    {
        Air = 1,
        Gaseous = 2,
        Coolant = 4,
        Oil = 8,
        Refrigerant = 16,
        RefrigMix = 32,
        Solid = 64
    }

    /// <remarks>
    /// Before changing any of the values here, look for the statement `MediumCalculatorFactory.CreateForName` 
    /// to ensure correct interpretation of medium names.
    /// </remarks>
    public enum MediumVendor
    {
        /// <summary>
        /// Medium names are read from these numbers, so a renumbering changes how stored names are
        /// read.
        /// </summary>
        Vellelio = 0,
        Modine = 1,
        RefProp = 2,
        Customer = 3
    }
}
