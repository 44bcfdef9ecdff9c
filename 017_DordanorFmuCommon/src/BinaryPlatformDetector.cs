/*
 * Classifies an executable file as 32-bit, 64-bit or another Windows binary kind by calling the
 * kernel32 GetBinaryType function. Is32Bit and Is64Bit both go through GetBinaryTypeOf, so a
 * failed native call, such as a missing or non-executable file, surfaces as a Win32Exception
 * rather than false.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Dordanor.Fmu.Common
{
   public class BinaryPlatformDetector
   {
      /// <summary>
      /// Member values must match the codes the native function writes, because the out parameter
      /// is marshalled straight into this enum.
      /// </summary>
      public enum BinaryType : uint
      {
         Binary32Bit = 0,
         BinaryDos = 1,
         BinaryWow = 2,
         BinaryPif = 3,
         BinaryPosix = 4,
         BinaryOs216 = 5,
         Binary64Bit = 6
      }

      [DllImport("kernel32.dll", SetLastError = true)]
      internal static extern bool GetBinaryType(string lpApplicationName, out BinaryType lpBinaryType);

      public bool Is32Bit(string assemblyFilePath)
      {
         return GetBinaryTypeOf(assemblyFilePath) == BinaryType.Binary32Bit;
      }

      public bool Is64Bit(string assemblyFilePath)
      {
         return GetBinaryTypeOf(assemblyFilePath) == BinaryType.Binary64Bit;
      }

      /// <summary>
      /// The out value is returned only when the native call succeeds; otherwise a Win32Exception is thrown.
      /// </summary>
      public static BinaryType GetBinaryTypeOf(string assemblyFilePath)
      {
         var binaryType = BinaryType.Binary32Bit;

         if (!GetBinaryType(assemblyFilePath, out binaryType))
            throw new Win32Exception();

         return binaryType;
      }
   }
}
