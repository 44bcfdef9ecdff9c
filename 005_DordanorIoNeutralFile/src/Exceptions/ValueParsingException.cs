/*
 * Exception for text that no value type accepts, with ParsedText holding the rejected input.
 */
using System;

namespace Dordanor.Io.NeutralFile.Exceptions
{
    [Serializable]
    public class ValueParsingException : Exception
    {
        public ValueParsingException(string message, Exception innerException = null) : base(message, innerException) { }
        public string ParsedText { get; set; }
    }
}
