using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// RangeOf <see cref="MediumState"/>, midle entry and exit are conceptual middle of each pressure and temperature. 
    /// </summary>
    public class MediumStateRange
    {         
        private readonly Temperature _temperatureEntry;
        private readonly Temperature _temperatureExit;
        private readonly Temperature _temperatureMean;
        private readonly Pressure _pressureEntry;
        private readonly Pressure _pressureExit;
        private readonly Pressure _pressureMean;

        /// <summary>
        /// Create instance with entry and exit conditions.
        /// </summary>
        /// <param name="pressureEntry">Value of pressure</param>
        /// <param name="temperatureEntry">Value of temperature</param>
        /// <param name="pressureExit">Value of pressure</param>
        /// <param name="temperatureExit">Value of temperature</param>
        public MediumStateRange(Pressure pressureEntry, Temperature temperatureEntry, Pressure pressureExit, Temperature temperatureExit)
        {
            // The means are computed once here; for example, pressures of 2 and 1 bar give 1.5
            // bar.
            _pressureEntry = pressureEntry;
            _temperatureEntry = temperatureEntry;
            _pressureExit = pressureExit;
            _temperatureExit = temperatureExit;
            _pressureMean = (pressureEntry + pressureExit) / 2.0;
            _temperatureMean = (temperatureEntry + temperatureExit) / 2.0;
        }

        /// <summary>
        /// Entry (input) pressure
        /// </summary>
        public Pressure PressureEntry
        {
            get { return _pressureEntry; }
        }
        /// <summary>
        /// Entry (input) temperature
        /// </summary>
        public Temperature TemperatureEntry
        {
            get { return _temperatureEntry; }
        }
        /// <summary>
        /// Exit (output) pressure
        /// </summary>
        public Pressure PressureExit
        {
            get { return _pressureExit; }
        }
        /// <summary>
        /// Exit (output) temperature
        /// </summary>
        public Temperature TemperatureExit
        {
            get { return _temperatureExit; }
        }
        /// <summary>
        /// Conceptual middle of pressure range
        /// </summary>
        public Pressure PressureMean
        {
            get { return _pressureMean; }
        }
        /// <summary>
        /// Conceptual middle of temperature range
        /// </summary>
        public Temperature TemperatureMean
        {
            get { return _temperatureMean; }
        }
        public override string ToString()
        {
            // The means are left out of this output.
            return $"Pressure entry={PressureEntry}, Temperature entry ={TemperatureEntry}, Pressure exit={PressureExit}, Temperature exit ={TemperatureExit}";
        }
    }
}
