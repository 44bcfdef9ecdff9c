/*
 * Formats a CountedIdentifier for string.Format, acting as its own format provider so that the
 * same object answers both GetFormat and Format.
 */
using System;
using System.Globalization;

namespace DORDANOR.Common.Core
{
  /// <summary>
  /// Recipe Identifier String Formatter
  /// </summary>
  public class CountedIdentifierFormatter : ICustomFormatter, IFormatProvider
  {
    #region Public Methods and Operators

    public object GetFormat(System.Type formatType)
    {
      if (formatType != typeof(ICustomFormatter))
      {
        return null;
      }
      return this;
    }

    public string Format(string format, object arg, IFormatProvider formatProvider)
    {

      // Any argument that is not a CountedIdentifier, including null, formats as an empty string.
      return Format(format, arg as CountedIdentifier);

    }

    public static string Format(string format, CountedIdentifier cid)
    {
      if (cid == null)
      {
        return string.Empty;
      }

      if (string.IsNullOrEmpty(format))
      {
        // With name "Pump" and serial 7 this gives "7.Pump".
        return $"{cid.Serial}.{cid.Name}";
      }

      // Each 's' in the format, then each 'n', is replaced. For example, "n-s" gives "Pump-7".
      return format
           .Replace("s", cid.Serial.ToString(CultureInfo.InvariantCulture))
           .Replace("n", cid.Name);
    }

    #endregion
  }
}
