using System;

namespace DORDANOR.VELLELIO.Interfaces.Exceptions
{
    /// <summary>
    /// Thrown if an exception occurs when operating a medium
    /// </summary>
    public class MediumException : Exception
    {
        /// <summary>
        /// The medium name is kept apart from the message so a handler can tell which medium failed
        /// without parsing text.
        /// </summary>
        public MediumException(string mediumName,string message) : base(message)
        {
            MediumName = mediumName;
        }

        /// <summary>
        /// Same as above, but the inner exception is kept for the cause.
        /// </summary>
        public MediumException(string mediumName,string message, Exception exception) :base(message, exception)
        {
            MediumName = mediumName;
        }

        /// <summary>
        /// Name of medium which caused the exception
        /// </summary>
        public string MediumName { get; set; }
    }
}
