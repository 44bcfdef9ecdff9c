using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace DORDANOR.Common.Core
{
  /// <summary>
  /// A <see cref="CountedIdentifier"/> is an immutable identifier, used to represent and uniquely identify any counted entity.
  /// <para/>
  /// It extends an <see cref="IdentifierBase"/>, since it combines the name of the counted entity followed by a unique serial as
  /// a pseudo-single string.
  /// </summary>
  /// <seealso cref="IdentifierBase"/>
  /// <seealso cref="IIdentifier"/>
  /// <remarks>
  /// If your recipe/unit/connector don't use a serial, then use a <see cref="IdentifierBase"/>.  If they use a serial,
  /// then use a <see cref="CountedIdentifier"/>, because you'll be able to put connectors into maps
  /// by serial.
  /// </remarks>
  ///
  public class CountedIdentifier : IdentifierBase
  {
    #region Public Constructors and Destructors

    /// <summary>
    /// Name must be non-null and non-empty, as enforced by the base constructor.
    /// </summary>
    public CountedIdentifier(string name, long serial)
      : base(name)
    {
      this.Serial = serial;
    }

    /// <summary>
    /// This method will parse the id into a proper Recipe Identifier
    /// </summary>
    /// <remarks>
    /// This method only works with non nested string literals because it uses Regex
    /// since object.ToString() output is impredictable, this method fails to provide a consistent object via,
    /// Formatter.Format("{n}{s}", obj)
    /// </remarks>
    /// <exception cref="RegexMatchTimeoutException">
    /// if regex timesout
    /// </exception>
    /// <returns>
    /// The <see cref="CountedIdentifier"/>, or <see langword="null"/> if the key cannot be parsed.
    /// </returns>
    public static CountedIdentifier ParseFromKey(string key)
    {
      if (string.IsNullOrEmpty(key))
      {
        return null;
      }

      // Splits on runs of non-digits. "Pump12" yields "" and "12", length two; "Pump1A2" yields
      // three parts and is rejected.
      var splittedKey = Regex.Split(key, @"\D+");

      // The digit run must end the key, so the name part holds no digits and the serial is its
      // trailing digits.
      if (splittedKey.Length != 2 || !key.EndsWith(splittedKey[1]))
      {
        return null;
      }

      if (!long.TryParse(splittedKey[1], out var serial))
      {
        return null;
      }
      // The name is everything before the serial: "Pump12" gives name "Pump", serial 12.
      return new CountedIdentifier(key.Substring(0, key.Length - splittedKey[1].Length), serial);
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Identifier serial number.
    /// </summary>
    /// <remarks>
    /// This property is defined with a private setter and is only set at construction time.
    /// </remarks>
    public long Serial { get; private set; }

    public string Name
    {
      get
      {
        return this.Id;
      }
    }

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// Returns the <see langword="string"/> representation of the instance.
    /// </summary>
    /// <returns>
    /// The <see langword="string"/>.
    /// </returns>
    public override string ToString()
    {
      // Name and serial are concatenated, the inverse of ParseFromKey for names without digits.
      return string.Format("{0}{1}", this.Name, this.Serial);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
      // Equality in the base compares hash codes only, so this XOR decides whether two counted
      // identifiers are equal.
      return base.GetHashCode() ^ this.Serial.GetHashCode();
    }

    #endregion
  }
}
