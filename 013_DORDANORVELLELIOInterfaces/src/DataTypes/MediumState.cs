using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// Medium state defined in energetic terms, <seealso cref="MediumFlowState"/>
    /// </summary>
    public class MediumState
    {        
        private readonly Temperature _temperature;
        private readonly Pressure _pressure;
        /// <summary>
        /// Parametric contructor for <see cref="MediumState"/>
        /// </summary>
        /// <param name="pressure">Initial value of pressure</param>
        /// <param name="temperature">Initial value of temperature</param>
        public MediumState(Pressure pressure, Temperature temperature)
        {
            // The argument order is pressure then temperature; the field assignment order does not
            // matter.
            _temperature = temperature;
            _pressure = pressure;     
        }
        /// <summary>
        /// Value of pressure of current medium state
        /// </summary>
        public Pressure Pressure
        {
            get { return _pressure; }
        }
        /// <summary>
        /// Value of temperature of current medium state
        /// </summary>
        public Temperature Temperature
        {
            get { return _temperature; }
        }
        /// <summary>
        /// Calculates the Arithmetic mean of two MediumState, Pressure an Temperature of each are mean between State1 and State2
        /// </summary>
        /// <param name="entry">First medium state</param>
        /// <param name="exit">Second medium state</param>
        /// <returns>Medium state with mean pressure and temperature</returns>
        public static MediumState ArithmeticMean(MediumState entry, MediumState exit)
        {
            // The arithmetic mean is taken per quantity; for example, 300 and 320 K give 310 K.
            // Neither state may be null.
            return new MediumState( (entry.Pressure+exit.Pressure)/2.0, (entry.Temperature+exit.Temperature)/2.0);
        }

        public override string ToString()
        {
            return $"Pressure={Pressure}, Temperature={Temperature}";
        }
    }
}
