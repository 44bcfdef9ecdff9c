/*
 * Reflection helpers for tests that find a method, property or field on a given Type by name and
 * invoke, read or write it, throwing an ArgumentException naming the member and type when the
 * lookup finds nothing. Method lookup covers public and non-public members, field lookup covers
 * only non-public instance fields, and property lookup uses the default binding, so only public
 * properties are found.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;


namespace DORDANOR.VELLELIO.Lab.Utilities.Testing
{

    [ExcludeFromCodeCoverage]
    public class UnitTestUtility
    {
        /// <summary>
        /// Static lookup: the target passed on is null because a static method needs no instance.
        /// </summary>
        public static Object RunStaticMethod(Type t, string strMethod, object[] aobjParams)
        {
            BindingFlags eFlags = BindingFlags.Static |
                                  BindingFlags.Public |
                                  BindingFlags.NonPublic;

            return RunMethod(t, strMethod, null, aobjParams, eFlags);
        }

        public static Object RunInstanceMethod(Type t, string strMethod, Object objInstance, object[] aobjParams)
        {
            BindingFlags eFlags = BindingFlags.Instance |
                                  BindingFlags.Public |
                                  BindingFlags.NonPublic;

            return RunMethod(t, strMethod, objInstance, aobjParams, eFlags);
        }

        /// <summary>
        /// GetMethod by name alone throws AmbiguousMatchException when overloads share the name;
        /// that, and any exception from the invoked method wrapped in TargetInvocationException,
        /// leave the catch unchanged.
        /// </summary>
        private static object RunMethod(Type t, string strMethod, object objInstance, object[] aobjParams, BindingFlags eFlags)
        {
            try
            {
                MethodInfo method = t.GetMethod(strMethod, eFlags);
                if (method == null)
                {
                    throw new ArgumentException("There is no method '" + strMethod + "' for type '" + t.ToString() + "'.");
                }

                return method.Invoke(objInstance, aobjParams);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// index goes to SetValue for indexed properties and stays null for ordinary ones; the
        /// value must be assignable to the property type or SetValue throws.
        /// </summary>
        public static void SetInstanceProperty(Type t, string strProperty, Object objInstance, Object aobjParam, object[] index = null)
        {
            try
            {
                PropertyInfo info = t.GetProperty(strProperty);
                if (info == null)
                {
                    throw new ArgumentException("There is no Property '" + strProperty + "' for type '" + t.ToString() + "'.");
                }
                info.SetValue(objInstance, aobjParam, index);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Passes a null index to GetValue, so this reads only non-indexed properties.
        /// </summary>
        public static object GetInstanceProperty(Type t, string strProperty, object objInstance)
        {
            try
            {
                PropertyInfo info = t.GetProperty(strProperty);
                if (info == null)
                {
                    throw new ArgumentException("There is no Property '" + strProperty + "' for type '" + t.ToString() + "'.");
                }
                return info.GetValue(objInstance, null);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Because only NonPublic and Instance are requested, public fields are not matched, and
        /// private fields declared on base types of t are not found either.
        /// </summary>
        public static void SetInstanceField(Type t, string strField, Object objInstance, Object aobjParam)
        {
            try
            {
                FieldInfo info = t.GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance);
                if (info == null)
                {
                    throw new ArgumentException("There is no Field '" + strField + "' for type '" + t.ToString() + "'.");
                }
                info.SetValue(objInstance, aobjParam);
            }
            catch
            {
                throw;
            }
        }

        public static object GetInstanceField(Type t, string strField, object objInstance)
        {
            try
            {
                FieldInfo info = t.GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance);
                if (info == null)
                {
                    throw new ArgumentException("There is no Field '" + strField + "' for type '" + t.ToString() + "'.");
                }
                return info.GetValue(objInstance);
            }
            catch
            {
                throw;
            }
        }
    }
}
