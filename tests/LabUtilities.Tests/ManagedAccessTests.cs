/*
 * Tests a wrapper over a component whose connectors come from attributed properties. PipeComponent
 * finds its four marked properties by attribute when it is built, wraps each as a
 * SignalPathConnector bound to itself, and acts as its own default 2D view model, giving captions
 * of the connector id plus " caption". The tests read values and captions through
 * MA_Ref_GenericComponentWrapper, then dispose it and check that reads fall back to empty, NaN or
 * "". Further cases cover connectors with no readable quantity and the legacy unit codes of
 * quantity types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dordanor.Net.Physics.Units;
using DORDANOR.Common.Core;
using DORDANOR.Common.Core.Attributes;
using DORDANOR.VELLELIO.Components;
using DORDANOR.VELLELIO.Components.Connectors;
using DORDANOR.VELLELIO.Components.View;
using Xunit;

namespace LabUtilities.Tests
{
    /// <summary>A component as the host builds it: one signal-path connector per marked property.</summary>
    public class PipeComponent : IVellelioComponent, IComponentModel, IVellelioComponentPart2DViewModel
    {
        /// <summary>
        /// Each property feeds one test path: Inlet has a value of 2.5e5, Outlet starts null,
        /// Running is a boolean and Label holds a string.
        /// </summary>
        [SignalPathConnector(Context = ModelingContext.Signal)] public Pressure? Inlet { get; set; } = new Pressure(2.5e5);
        [SignalPathConnector(Context = ModelingContext.Signal)] public Pressure? Outlet { get; set; }
        [SignalPathConnector(Context = ModelingContext.Default)] public bool Running { get; set; } = true;
        [SignalPathConnector(Context = ModelingContext.Default)] public string Label { get; set; } = "12";

        readonly List<IConnector> _connectors;

        public PipeComponent()
        {
            // Each property carrying SignalPathConnectorAttribute becomes one connector, named
            // after the property, with the context taken from its attribute. That is why tests can
            // pass "Inlet" or "Running" as plain strings, and why four connectors are expected.
            _connectors = AttributedPropertyExplorer.Explore(GetType(), new List<Type> { typeof(SignalPathConnectorAttribute) }, null, null)
                .Select(r => (IConnector)new SignalPathConnector(new IdentifierBase(r.PropertyInfo.Name),
                    ((SignalPathConnectorAttribute)r.Attribute).Context, this, r.PropertyInfo)).ToList();
            // Only the Default context is registered, and it points back to this instance, so
            // caption lookups go through SignalPathConnectors below.
            ViewModels2D = new Dictionary<ModelingContext, IVellelioComponentPart2DViewModel> { [ModelingContext.Default] = this };
        }

        public IIdentifier Id => new CountedIdentifier("Pipe", 3);
        public IComponentModel ComponentModel => this;
        public IDictionary<ModelingContext, IVellelioComponentPart2DViewModel> ViewModels2D { get; }
        public IEnumerable<IConnector> Connectors => _connectors;
        /// <summary>
        /// FirstOrDefault gives null when no connector id matches, as with "Missing".
        /// </summary>
        public IConnector FindConnector(IIdentifier connectorId) => _connectors.FirstOrDefault(c => c.Id.Equals(connectorId));
        /// <summary>
        /// A new Caption is built for each connector on every enumeration. Its name is the id's
        /// string form plus " caption", so "Inlet caption" depends on the id printing as the
        /// property name.
        /// </summary>
        public IEnumerable<ISignalPathConnectorViewModel> SignalPathConnectors => _connectors.Select(c => new Caption(c.Id, c.Id + " caption"));

        class Caption : ISignalPathConnectorViewModel
        {
            public Caption(IIdentifier id, string name) { Id = id; ConnectorName = name; }
            public IIdentifier Id { get; }
            public string ConnectorName { get; }
        }
    }

    public class ManagedAccessTests
    {
        [Fact] // L9: component wrapper
        public void L9_Wrapper_ReadsSignalPathConnectorsValuesAndCaptions()
        {
            var wrapper = new MA_Ref_GenericComponentWrapper(new PipeComponent(), null);
            Assert.Equal(4, wrapper.GetSignalPathConnectorsOfComponent().Count());

            Assert.Equal(2.5e5, wrapper.GetDoubleValue("Inlet"));
            Assert.True(wrapper.GetSignalPathConnectorOfComponent("Inlet").IsUsedAsSensor);
            Assert.True(wrapper.GetBooleanValue("Running"));
            Assert.Equal("Inlet caption", wrapper.GetCaptionOfSignalPathConnector("Inlet"));
            Assert.Equal("Running caption", wrapper.GetCaptionOfSignalPathConnector("Running"));

            // Once disposed, the wrapper's reads return the same fallbacks as for an unknown
            // connector: no connectors, NaN for doubles and "" for captions.
            wrapper.Dispose();
            Assert.Empty(wrapper.GetSignalPathConnectorsOfComponent());
            Assert.True(double.IsNaN(wrapper.GetDoubleValue("Inlet")));
            Assert.Equal("", wrapper.GetCaptionOfSignalPathConnector("Inlet"));
        }

        /// <summary>
        /// Three ways to have no quantity: a null value, a non-quantity type and an id that matches
        /// nothing. Each must read as NaN and as false.
        /// </summary>
        [Theory]
        [InlineData("Outlet")]  // no value
        [InlineData("Label")]   // bound to a string
        [InlineData("Missing")] // no such connector
        public void L9_Wrapper_GivesNaNWhenNoQuantityCanBeRead(string connectorId)
        {
            var wrapper = new MA_Ref_GenericComponentWrapper(new PipeComponent(), null);
            Assert.True(double.IsNaN(wrapper.GetDoubleValue(connectorId)));
            Assert.False(wrapper.GetBooleanValue(connectorId));
        }

        [Theory] // L9: legacy unit codes
        [InlineData(typeof(Pressure), 256)]
        [InlineData(typeof(TemperatureDifference), 2048)]
        [InlineData(typeof(Fraction), 16129)]
        [InlineData(typeof(Torque), 2304)]
        [InlineData(typeof(string), 0)]
        public void L9_LegacyUnitConverter_MapsQuantityTypesToNativeCodes(Type type, int code)
        {
            // InlineData holds plain ints, so each code is cast to EUnit here; string, which is
            // not a quantity type, maps to 0.
            Assert.Equal((EUnit)code, LegacyUnitConverter.Instance.ConvertUnitGroup(type));
        }
    }
}
