namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// Stores a calculated trend info to describe how a value changes
    /// </summary>
    public class LinearTrendInfo
    {
        /// <summary>
        /// The actual value of a parameter
        /// </summary>
        public readonly double Value;
        /// <summary>
        /// The change of the value concerning the argument of interest
        /// </summary>
        public readonly double Slope;
        /// <summary>
        /// The argument of interest
        /// </summary>
        public readonly double Argument;

        /// <summary>
        /// DataType constructor to create immutable type from parameters
        /// </summary>
        /// <param name="argument">The argument of interest</param>
        /// <param name="value">The actual value of the parameter</param>
        /// <param name="slope">The change of the value concerning the argument of interest</param>
        public LinearTrendInfo(double argument, double value, double slope)
        {
            // The argument order (argument, value, slope) differs from the field order, so
            // positional calls must follow the constructor.
            Value = value;
            Slope = slope;
            Argument = argument;
        }
    }
}
