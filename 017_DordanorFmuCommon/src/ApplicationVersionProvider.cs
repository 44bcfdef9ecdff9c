/*
 * Reads the running application's version once, at construction, from the Visual Basic
 * ApplicationBase info, and exposes it as a settable property.
 */
using System;

using Microsoft.VisualBasic.ApplicationServices;

namespace Dordanor.Fmu.Common
{
   public class ApplicationVersionProvider : IApplicationVersionProvider
   {
      public ApplicationVersionProvider()
      {
         var applicationBase = new ApplicationBase();
         ApplicationVersion = applicationBase.Info.Version;
      }

      public Version ApplicationVersion { get; set; }
   }
}
