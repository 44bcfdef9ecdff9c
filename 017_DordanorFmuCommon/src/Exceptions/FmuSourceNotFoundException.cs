/*
 * Exception holding the names of missing sources, copied from its params arguments into a list
 * that is empty when none are passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dordanor.Fmu.Common.Exceptions
{
   public class FmuSourceNotFoundException : Exception
   {
      public FmuSourceNotFoundException(params string[] notFoundSources)
      {
         NotFoundSources = notFoundSources.ToList();
      }

      public IList<string> NotFoundSources
      {
         get;
      }
   }
}
