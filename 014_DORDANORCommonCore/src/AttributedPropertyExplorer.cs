/*
 * Walks the public properties of a type and collects each attribute of the lookup attribute types
 * found on them, paired with the property and a dotted path that starts at the root type's name. A
 * property marked with any entry point attribute is followed into its own type, or, if it is typed
 * as an interface, into the type mapped for that interface. Results from nested types therefore
 * carry longer paths. The public Explore resets a thread-static set of the types on the current
 * path and then starts the private recursive Explore, which adds each type on entry and removes it
 * on exit so that cycles stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DORDANOR.Common.Core
{
  public class AttributedPropertyExplorer
  {
    #region Public

    public static IList<PropertyExplorationResult> Explore(
      Type objectTree,
      IList<Type> lookupAttributeTypes,
      IList<Type> entryPointAttributeTypes,
      IDictionary<Type, Type> interfaceReplacementDictionary)
    {
      var result = new List<PropertyExplorationResult>();

      // A null root or an empty or null lookup list yields an empty list rather than an exception.
      if (objectTree == null)
      {
        return result;
      }

      if (lookupAttributeTypes == null || !lookupAttributeTypes.Any())
      {
        return result;
      }

      var root = objectTree.Name;
      // A fresh set is made per call, and the field is thread-static, so concurrent explorations
      // on different threads do not see each other's paths.
      typesOnPath = new HashSet<Type>();
      Explore(objectTree, lookupAttributeTypes, entryPointAttributeTypes, ref result, root, interfaceReplacementDictionary);
      return result;
    }

    #endregion Public

    #region Private

    [ThreadStatic]
    private static HashSet<Type> typesOnPath;

    /// <summary>
    /// Recurses into property types marked with an entry point attribute. A type already being
    /// explored on the current path is not entered again.
    /// </summary>
    private static void Explore(
      Type objectTree,
      IList<Type> lookupAttributeTypes,
      IList<Type> entryPointAttributeTypes,
      ref List<PropertyExplorationResult> resultList,
      string propertyPath, 
      IDictionary<Type, Type> interfaceReplacementDictionary)
    {
      // A type already on the current path is skipped to stop cycles. If A has an entry point
      // property of type B, and B has one of type A, the walk goes A, then B, and the second A is
      // not entered.
      if (!typesOnPath.Add(objectTree))
      {
        return;
      }

      var properties = objectTree.GetProperties();
      foreach (var propertyInfo in properties)
      {
        foreach (var lookupAttributeType in lookupAttributeTypes)
        {
          var customAttributes = propertyInfo.GetCustomAttributes(lookupAttributeType);
          // For a root type Order with a property Customer that is followed, and a matching
          // attribute on Name, the path is "Order.Customer.Name".
          resultList.AddRange(customAttributes.Select(attribute => new PropertyExplorationResult { Attribute = attribute, PropertyInfo = propertyInfo, FullPropertyPath = propertyPath + "." + propertyInfo.Name }));
        }

        if (entryPointAttributeTypes != null && entryPointAttributeTypes.Any())
        {
          var customAttributes = entryPointAttributeTypes.Where(entryPointAttributeType => propertyInfo.GetCustomAttributes(entryPointAttributeType).FirstOrDefault() != null);
          // Recursion runs once however many entry point attributes mark the property.
          if (customAttributes.Any())
          {
            // An interface-typed property is followed only when the replacement dictionary maps
            // that interface. Otherwise it is silently not explored.
            if (propertyInfo.PropertyType.IsInterface)
            {
              if (interfaceReplacementDictionary != null && interfaceReplacementDictionary.ContainsKey(propertyInfo.PropertyType))
              {
                Explore(interfaceReplacementDictionary[propertyInfo.PropertyType], lookupAttributeTypes, entryPointAttributeTypes, ref resultList, propertyPath + "." + propertyInfo.Name, interfaceReplacementDictionary);
              }
            }
            else
            {
              Explore(propertyInfo.PropertyType, lookupAttributeTypes, entryPointAttributeTypes, ref resultList, propertyPath + "." + propertyInfo.Name, interfaceReplacementDictionary);
            }
          }
        }
      }
      // The type is removed on exit, so the set tracks only the current path. The same type
      // reached through two sibling properties is explored twice, and its results appear under
      // both paths.
      typesOnPath.Remove(objectTree);
    }

    #endregion Private
  }
}
