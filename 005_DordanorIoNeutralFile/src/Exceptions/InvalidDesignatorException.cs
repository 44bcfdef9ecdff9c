/*
 * Exception for a rejected designator; the designator itself can be attached afterwards.
 */
using System;

namespace Dordanor.Io.NeutralFile.Exceptions {
    [Serializable]
    public class InvalidDesignatorException : Exception {
        public InvalidDesignatorException(string message, Exception innerException = null) : base(message, innerException) { }
        public string Designator { get; set; }
    }
}
