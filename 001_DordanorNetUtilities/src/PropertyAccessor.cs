/*
 * Reads and writes, by name, the properties of TObjectType whose declared type is exactly
 * TPropertyType. Lookup goes through a map of PropertyInfo built once in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Dordanor.Net.Utilities
{
    public class PropertyAccessor<TObjectType, TPropertyType>
        where TObjectType : class
    {
        private readonly Dictionary<string, PropertyInfo> _propertyMap;

        public PropertyAccessor(
            BindingFlags propertyBinding
                = BindingFlags.Instance | BindingFlags.Public)
        {
            _propertyMap = new Dictionary<string, PropertyInfo>();

            // Matching is by exact type, so when TPropertyType is int, a property of type int? or
            // object is left out.
            var propertyInfos =
                typeof(TObjectType).GetProperties(propertyBinding)
                    .Where(propertyInfo => propertyInfo.PropertyType == typeof(TPropertyType));

            foreach (var propertyInfo in propertyInfos)
            {
                _propertyMap.Add(propertyInfo.Name, propertyInfo);
            }
        }

        /// <summary>
        /// Returns false with default(TPropertyType) when instance is null, the name is null or
        /// empty, or no mapped property has that name. Name lookup is case-sensitive.
        /// </summary>
        public bool TryGetValue(TObjectType instance, string propertyName, out TPropertyType value)
        {
            if (instance != null && !string.IsNullOrEmpty(propertyName)
                && _propertyMap.ContainsKey(propertyName))
            {
                value = (TPropertyType) _propertyMap[propertyName].GetValue(instance);
                return true;
            }

            value = default(TPropertyType);
            return false;
        }

        public bool TrySetValue(TObjectType instance, string propertyName, TPropertyType value)
        {
            if (instance == null || string.IsNullOrEmpty(propertyName)
                || !_propertyMap.ContainsKey(propertyName))
            {
                return false;
            }

            _propertyMap[propertyName].SetValue(instance, value);

            return true;
        }
    }
}
