using System;

namespace Dordanor.HdmbLib.Exceptions
{
    /// <summary>
    /// The HdmbException extends the system-wide exception class. It is thrown back by some functions in case of runtime errors.
    /// In particular, the HdmbException occurs when files cannot be created or readed because the HdmbSystem is not properly configured.
    /// </summary>
    public class HdmbException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="message">Error message</param>
        public HdmbException(string message) : base(message) { }
    }

    /// <summary>
    /// The HdmbDocumentException extends the system-wide exception class. It is thrown back by some functions in case problems with 
    /// files within an archive.
    /// </summary>
    public class HdmbDocumentException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="message">Error message</param>
        public HdmbDocumentException(string message) : base(message) { }
    }
    /// <summary>
    /// The HdmtTypeException extends the system-wide exception class. 
    /// </summary>
    public class HdmbTypeException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="message">Error message</param>
        public HdmbTypeException(string message) : base(message) { }
    }
}
