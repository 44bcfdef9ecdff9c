/*
 * Exception passing its message and inner exception straight to the base constructor.
 */
using System;

namespace Dordanor.Fmu.Common.Exceptions
{
   public class FmuUpdateApplicationException : Exception
   {
      public FmuUpdateApplicationException(string message, Exception innerException) : base(message, innerException)
      {
      }
   }
}
