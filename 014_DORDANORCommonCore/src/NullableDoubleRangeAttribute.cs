/*
 * Validation attribute that accepts null and any double within the inclusive range from Minimum to
 * Maximum, and otherwise fails with a message showing that range.
 */
using System;
using System.Globalization;
using System.ComponentModel.DataAnnotations;

namespace DORDANOR.Common.Core
{
  public class NullableDoubleRangeAttribute : ValidationAttribute
  {
    #region Constructors

    public NullableDoubleRangeAttribute(double minimum, double maximum)
    {
      this.Minimum = minimum;
      this.Maximum = maximum;
    }
    #endregion

    #region Public Properties

    public double Minimum { get; private set; }

    public double Maximum { get; private set; }
    #endregion

    #region Public Methods and Operators

    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
      if (value == null)
      {
        return ValidationResult.Success;
      }

      // Both bounds are inclusive. The value is unboxed as double, so a boxed int or other
      // non-double type makes the cast throw instead of failing validation.
      if ((double)value < this.Minimum || (double)value > this.Maximum)
      {
        // The message is only the range text, built by CreateRangeText.
        return new ValidationResult(CreateRangeText(this.Minimum, this.Maximum));
      }

      return ValidationResult.Success;
    }

    #endregion

    #region Methods
    /// <summary>
    /// Uses English culture so the decimal point is always '.'. A minimum of double.MinValue and a
    /// maximum of 10 give "-∞...10".
    /// </summary>
    protected static string CreateRangeText(double minimum, double maximum)
    {
      string maxText = maximum.ToString(CultureInfo.GetCultureInfo("en"));
      string minText = minimum.ToString(CultureInfo.GetCultureInfo("en"));

      // A bound within 0.00001 of the extreme double value is shown as infinity instead of its
      // long numeric text.
      if (Math.Abs(minimum - double.MinValue) < 0.00001)
      {
        minText = @"-∞";
      }

      if (Math.Abs(maximum - double.MaxValue) < 0.00001)
      {
        maxText = @"∞";
      }

      return $"{minText}...{maxText}";
    }
    #endregion
  }
}
