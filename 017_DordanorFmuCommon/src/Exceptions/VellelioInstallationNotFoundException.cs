/*
 * Exception carrying the Vellelio version string it was built with, in a get-only property, and no
 * message.
 */
using System;

namespace Dordanor.Fmu.Common.Exceptions
{
   public class VellelioInstallationNotFoundException : Exception
   {
      public VellelioInstallationNotFoundException(string vellelioVersion)
      {
         VellelioVersion = vellelioVersion;
      }

      public string VellelioVersion
      {
         get;
      }
   }
}
