/*
 * Property attribute, allowed several times per property, that names a quantity type. Its
 * constructor rejects types that do not implement IQuantity.
 */
using System;

namespace DORDANOR.Common.Core
{
  /// <summary>
  /// Attribute to bind a property to a specific quantity type
  /// </summary>
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
  public class QuantityAttribute : Attribute
  {
    #region Constructors
    public QuantityAttribute(Type type)
    {
      _quantityType = type;
      // The check matches the interface by simple name only. A null type throws a
      // NullReferenceException here, before the ArgumentException test.
      if (type.GetInterface(typeof(Dordanor.Net.Physics.Units.IQuantity).Name) == null)
      {

        throw new ArgumentException($"{type.FullName} does not inherit from Units.IQuantity");
      }
    }
    #endregion

    #region Public Properties
    public Type QuantityType
    {
      get
      {
        return this._quantityType;
      }
    }
    #endregion

    #region Private Fields
    private readonly Type _quantityType;
    #endregion
  }
}
