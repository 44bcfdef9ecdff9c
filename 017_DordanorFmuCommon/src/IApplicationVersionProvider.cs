/*
 * Contract for a settable application version, implemented by ApplicationVersionProvider.
 */
using System;

namespace Dordanor.Fmu.Common
{
   public interface IApplicationVersionProvider
   {
      Version ApplicationVersion { get; set; }
   }
}
