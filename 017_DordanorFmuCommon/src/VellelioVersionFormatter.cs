/*
 * Formats a Vellelio version as a short release label when an instance is passed as provider to
 * string.Format. GetFormat returns itself for ICustomFormatter so that Format is called. Format
 * strips every non-digit, requires exactly six digits, and builds the label from digit groups of
 * two, one and three.
 */
using System;
using System.Text.RegularExpressions;

namespace Dordanor.Fmu.Common
{
   public class VellelioVersionFormatter : IFormatProvider, ICustomFormatter
   {
      public object GetFormat(Type formatType)
      {
         return formatType == typeof(ICustomFormatter) ? this : null;
      }

      public string Format(string format, object arg, IFormatProvider formatProvider)
      {
         // Returning null for any other provider makes string formatting fall back to its default
         // handling of the argument.
         if (!Equals(formatProvider))
            return null;

         var version = arg.ToString();

         if (string.IsNullOrEmpty(version))
            throw new FormatException("The provided argument is null or empty");

         // Non-digit characters are removed, so "15.2.001" reads as 152001; the input must hold
         // exactly six digits.
         version = Regex.Replace(version, "[^0-9]", string.Empty);

         if (string.IsNullOrEmpty(version))
            throw new FormatException("The provided argument is invalid");

         if (version.Length != 6)
            throw new FormatException("The provided argument is of incorrect length");

         // e.g. version = 152001s
         var result = version.Substring(0, 2); // result = 15

         // A zero minor digit is omitted, so 150010 gives 15 and then 15SR10.
         if (version.Substring(2, 1) != "0")
            result = $"{result}.{version.Substring(2, 1)}"; // result = 15.2

         if (version.Substring(3, 3) != "000")
            result = $"{result}SR{version.Substring(3, 3).TrimStart('0')}"; // result = 15.2SR1

         return result;
      }
   }
}
