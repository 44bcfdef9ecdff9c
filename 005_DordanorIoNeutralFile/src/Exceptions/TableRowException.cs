/*
 * Exception for a table row that cannot be read, with Row holding its text.
 */
using System;

namespace Dordanor.Io.NeutralFile.Exceptions {
    [Serializable]
    public class TableRowException : Exception {
        public TableRowException(string message, Exception innerException = null) : base(message, innerException) {  }
        public string Row { get; set; }
    }
}
