using System;

namespace DORDANOR.Common.Core
{
  /// <summary>
  /// Attribute to bind a property description for DORDANOR Results and Alarms
  /// </summary>
  public class PropertyDescriptionAttribute : QuantityAttribute
  {
    #region Constructors
    /// <summary>
    /// Label must not be null; the type must implement IQuantity as checked by the base.
    /// </summary>
    public PropertyDescriptionAttribute(Type type, string label)
      : base(type)
    {
      if (label == null)
      {
        throw new ArgumentNullException(nameof(label));
      }
      this._label = label;
    }
    #endregion

    #region Public Properties
    public string Label
    {
      get
      {
        return this._label;
      }
    }
    #endregion

    #region Private Fields
    private readonly string _label;
    #endregion
  }
}
