using System;

namespace DORDANOR.VELLELIO.Interfaces.Exceptions
{
    /// <summary>
    /// Thrown during general exceptions in simulation
    /// </summary>
    public class SimulationException : Exception
    {
        /// <summary>
        /// Used for general simulation failures that are not tied to one medium.
        /// </summary>
        public SimulationException(string message) : base(message)
        {
        }
        /// <summary>
        /// Keeps the underlying exception as the inner exception.
        /// </summary>
        public SimulationException(string message, Exception exception) : base(message, exception)
        {
        }
    }
}
