/*
 * Wraps the cause of a failed comparison so that the error reporter can recognise it.
 */
using System;

namespace HdmbComparer.Exceptions
{
	public class ComparisonFailedException : Exception
	{
		public ComparisonFailedException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
