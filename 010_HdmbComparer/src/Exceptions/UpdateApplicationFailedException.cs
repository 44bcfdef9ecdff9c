/*
 * Wraps the cause of a failed update so that the error reporter shows update-specific text.
 */
using System;

namespace HdmbComparer.Exceptions
{
	public class UpdateApplicationFailedException : Exception
	{
		public UpdateApplicationFailedException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
