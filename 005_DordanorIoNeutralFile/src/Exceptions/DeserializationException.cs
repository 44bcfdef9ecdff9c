/*
 * Exception for input that could not be read, carrying the number and text of the failing line for
 * error reports.
 */
using System;

namespace Dordanor.Io.NeutralFile.Exceptions {
    [Serializable]
    public class DeserializationException : Exception {
        public DeserializationException(string message, int lineNumber, string line, Exception innerException = null)
            : base(message, innerException) {
            LineNumber = lineNumber;
            Line = line;
        }

        public int LineNumber { get; }
        public string Line { get; }
    }
}
