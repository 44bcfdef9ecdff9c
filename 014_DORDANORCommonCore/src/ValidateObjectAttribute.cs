/*
 * Validation attribute that validates the decorated value's own annotated properties and, if the
 * value is enumerable, those of each non-null element. It gathers every failure into one
 * CompositeValidationResult named after the member.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DORDANOR.Common.Core
{
  public class ValidateObjectAttribute : ValidationAttribute
  {
    #region Methods

    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
      var results = new List<ValidationResult>();

      // A null value has nothing to validate, so it passes.
      if (value == null)
      {
        return ValidationResult.Success;
      }

      var context = new ValidationContext(value, null, null);
      // Passing true checks all validation attributes, not only Required. Failures accumulate in
      // results instead of throwing.
      Validator.TryValidateObject(value, context, results, true);

      if (value is IEnumerable enumerableValue)
      {
        foreach (var val in enumerableValue)
        {
          // Null elements have nothing to validate, so they are skipped.
          if (val == null)
          {
            continue;
          }

          var ctxt = new ValidationContext(val, null, null);
          // Element failures go into the same list after the value's own failures.
          Validator.TryValidateObject(val, ctxt, results, true);
        }
      }

      if (results.Count != 0)
      {
        // For a member shown as "Settings", the message is "Validation for Settings failed!", and
        // each collected failure is added as a child result.
        var compositeResult = new CompositeValidationResult(string.Format("Validation for {0} failed!", validationContext.DisplayName));
        results.ForEach(compositeResult.AddResult);

        return compositeResult;
      }

      return ValidationResult.Success;
    }

    #endregion
  }
}
