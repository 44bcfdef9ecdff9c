/*
 * Parameterless exception carrying no message or data beyond its type.
 */
using System;

namespace Dordanor.Fmu.Common.Exceptions
{
   public class FmuInvalidSimulationModelException : Exception
   {
      public FmuInvalidSimulationModelException()
      {
      }
   }
}
