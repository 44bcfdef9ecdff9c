using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;


namespace DORDANOR.VELLELIO.Lab.Utilities.Testing
{
    [ExcludeFromCodeCoverage]
    public class EventTesting
    {
        /// <summary>
        /// Gets the delegate behind a declared event for simplified unit testing.
        /// </summary>
        /// <param name="classInstance">The object instance whose event delegate should be retrieved.
        /// Tip: You already have an instance of the current calling object readily available in its "this" property.
        /// </param>
        /// <param name="eventName">The name of the event's backing field.</param>
        public static MulticastDelegate GetEventHandler(object classInstance, string eventName)
        {
            // The loop walks up the base types because a private backing field declared in a base
            // class is not visible through the derived type.
            for (Type type = classInstance.GetType(); type != typeof(object); type = type.BaseType)
            {
                FieldInfo field = type.GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.GetField);
                if (field != null)
                {
                    // This is null when the event has no subscribers, or when the field is not a
                    // delegate.
                    return field.GetValue(classInstance) as MulticastDelegate;
                }
            }
            // Also null when no class in the chain declares a field of that name.
            return null;
        }
    }
}
