/*
 * A ValidationResult that also holds child ValidationResults. AddResult appends them and Results
 * reads them back, so one failure message can carry the individual failures behind it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography.X509Certificates;

namespace DORDANOR.Common.Core
{
  public class CompositeValidationResult : ValidationResult
  {
    #region Public constructors

    public CompositeValidationResult(string errorMessage)
      : base(errorMessage)
    {
    }

    public CompositeValidationResult(string errorMessage, IEnumerable<string> memberNames)
      : base(errorMessage, memberNames)
    {
    }

    /// <summary>
    /// Copies message and member names from an existing result; the child list starts empty.
    /// </summary>
    protected CompositeValidationResult(ValidationResult validationResult)
      : base(validationResult)
    {
    }

    #endregion

    #region Public methods and operators

    public void AddResult(ValidationResult validationResult)
    {
      this._results.Add(validationResult);
    }

    #endregion

    #region Properties

    public IEnumerable<ValidationResult> Results
    {
      get
      {
        // Returns the list itself, so results added later appear through a reference obtained
        // earlier.
        return this._results;
      }
    }

    #endregion

    #region Fields

    private readonly List<ValidationResult> _results = new List<ValidationResult>();

    #endregion
  }
}
