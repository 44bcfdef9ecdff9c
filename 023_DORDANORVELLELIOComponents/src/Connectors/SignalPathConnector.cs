using System;
using System.Reflection;
using DORDANOR.Common.Core;

namespace DORDANOR.VELLELIO.Components.Connectors
{
    /// <summary>
    /// A signal-path connector: exposes one property of a component (marked with
    /// <see cref="DORDANOR.Common.Core.Attributes.SignalPathConnectorAttribute"/>) as a signal
    /// that can be read, e.g. by a sensor.
    /// </summary>
    public class SignalPathConnector : IConnector
    {
        private readonly object _owner;
        private readonly PropertyInfo _boundProperty;

        public SignalPathConnector(IIdentifier id, ModelingContext context, object owner, PropertyInfo boundProperty)
        {
            Id = id;
            Context = context;
            _owner = owner;
            _boundProperty = boundProperty;
        }

        public IIdentifier Id { get; }

        public ModelingContext Context { get; }

        /// <summary>
        /// Set once the connector's value is read as a sensor signal.
        /// </summary>
        public bool IsUsedAsSensor { get; set; }

        /// <summary>
        /// The type of the bound property.
        /// </summary>
        public Type BoundPropertyType => _boundProperty.PropertyType;

        /// <summary>
        /// The bound property's current value as T; throws InvalidOperationException when there is
        /// no value or it is not a T.
        /// </summary>
        public T GetValue<T>()
        {
            if (_boundProperty.GetValue(_owner) is T value)
            {
                return value;
            }

            throw new InvalidOperationException($"Connector {Id} holds no value of type {typeof(T).Name}.");
        }
    }
}
