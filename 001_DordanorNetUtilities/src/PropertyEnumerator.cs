/*
 * Walks an object graph through reflection and lazily yields a Property, which pairs a
 * PropertyInfo with a weak reference to its value. A Property is yielded for each property whose
 * type matches ReturnType, or for every property when ReturnType is null. Values whose type is
 * primitive or in the System namespace are leaves and are not searched further. Other
 * non-collection values are yielded and then searched recursively. Non-null collections are
 * yielded and each non-leaf element is searched, unless IgnoreCollections is set. Indexers are
 * never yielded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Dordanor.Net.Utilities
{
    public class PropertyEnumerator
    {
        public PropertyEnumerator()
        {
            // By default the walk covers public and non-public instance properties, applies no
            // type filter and descends into collections.
            PropertyFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            ReturnType = null;
            IgnoreCollections = false;
        }

        public BindingFlags PropertyFlags { get; set; }
        public Type ReturnType { get; set; }
        public bool IgnoreCollections { get; set; }

        public IEnumerable<Property> GetProperties(object data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            // Properties come from the runtime type of data, not from a declared type.
            PropertyInfo[] properties = data.GetType().GetProperties(PropertyFlags);

            foreach (PropertyInfo propertyInfo in properties)
            {

                Type propertyInfoPropertyType = propertyInfo.PropertyType;

                if (!IsPrimitiveType(propertyInfoPropertyType) && propertyInfo.GetIndexParameters().Length == 0)
                {
                    Type enumerableInterface =
                        propertyInfoPropertyType.GetInterface("IEnumerable");

                    if (enumerableInterface == null)
                    {
                        // The getter runs even when the property does not match ReturnType,
                        // because its value is still searched.
                        object propertyValue = propertyInfo.GetValue(data);

                        if (MatchesReturnType(propertyInfo))
                        {
                            yield return new Property(propertyInfo, propertyValue);
                        }

                        if (propertyValue != null)
                        {
                            IEnumerable<Property> properyProperties = GetProperties(propertyValue);
                            foreach (var property in properyProperties)
                            {
                                yield return property;
                            }
                        }
                    }
                    else
                    {
                        // A null collection, or IgnoreCollections set to true, skips both the
                        // collection and its elements.
                        var sequence = propertyInfo.GetValue(data) as IEnumerable;

                        if (sequence != null && !IgnoreCollections)
                        {
                            if (MatchesReturnType(propertyInfo))
                            {
                                yield return new Property(propertyInfo, sequence);
                            }

                            foreach (var element in sequence)
                            {
                                // Null and leaf elements are skipped, so a List<int> property is
                                // yielded but none of its items are.
                                if (element != null && !IsPrimitiveType(element.GetType()))
                                {
                                    IEnumerable<Property> elementProperties = GetProperties(element);

                                    foreach (var property in elementProperties)
                                    {
                                        yield return property;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (MatchesReturnType(propertyInfo))
                    {
                        ParameterInfo[] indexParameters = propertyInfo.GetIndexParameters();

                        if (indexParameters.Length == 0)
                        {

                            yield return new Property(propertyInfo, propertyInfo.GetValue(data));
                        }
                    }
                }
            }
        }

        private bool MatchesReturnType(PropertyInfo propertyInfo)
        {
            // This is exact type equality: when ReturnType is object, a string property does not
            // match.
            return ReturnType == null || (ReturnType != null && propertyInfo.PropertyType == ReturnType);

        }

        static bool IsPrimitiveType(Type type)
        {
            // string, DateTime, decimal and Nullable<T> count as leaves because they are in
            // System, but types in System.Collections.Generic do not.
            return type.IsPrimitive || type.Namespace == "System";
        }

        public class Property
        {
            public Property(PropertyInfo info, object value)
            {
                Info = info;
                // The Property does not keep the value alive, so Target can become null once
                // nothing else references the value.
                Value = new WeakReference(value);
            }

            public PropertyInfo Info { get; private set; }
            public WeakReference Value { get; private set; }

        }
    }


}
