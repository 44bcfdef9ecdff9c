/*
 * One match found by AttributedPropertyExplorer: the attribute, the property carrying it, and its
 * dotted path from the root type's name.
 */
using System;
using System.Reflection;

namespace DORDANOR.Common.Core
{
  public class PropertyExplorationResult
  {
    #region Public Properties

    public string FullPropertyPath { get; set; }

    public PropertyInfo PropertyInfo { get; set; }

    public Attribute Attribute { get; set; }

    #endregion
  }
}
