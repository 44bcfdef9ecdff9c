/*
 * Validation attribute that passes only a bool equal to Value; null and non-bool values fail.
 */
using System.ComponentModel.DataAnnotations;

namespace DORDANOR.Common.Core
{
  public class ValidateBooleanAttribute : ValidationAttribute
  {
    #region Public Properties

    public bool Value { get; set; }

    #endregion

    #region Public Methods and Operators

    public override bool IsValid(object value)
    {
      return value is bool && (bool)value == this.Value;
    }

    #endregion
  }
}
