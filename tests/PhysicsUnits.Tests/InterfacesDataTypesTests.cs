/*
 * Tests the interface data types: flow state changes whose inlet and outlet follow the sign of the
 * mass flow, heat flow records, shapes and weight providers. The State helper builds a MediumState
 * from pascals and kelvins for every case.
 */
using System;
using DORDANOR.VELLELIO.Interfaces;
using DORDANOR.VELLELIO.Interfaces.DataTypes;
using Dordanor.Net.Physics.Units;
using Xunit;

namespace PhysicsUnits.Tests
{
    // L8: the data types of the VELLELIO interfaces (013).
    public class InterfacesDataTypesTests
    {
        private static MediumState State(double pa, double k) => new MediumState(new Pressure(pa), new Temperature(k));

        [Theory]
        [InlineData(2.0, 300.0)]
        [InlineData(-2.0, 320.0)]
        public void L8_FlowStateChange_NegativeFlowSwapsInletAndOutlet_EntryOfUndoesIt(double massFlow, double inletTemperature)
        {
            // Entry is 2e5 Pa at 300 K and exit is 1e5 Pa at 320 K. With +2 the inlet is the entry
            // (300 K); with -2 inlet and outlet swap (inlet 320 K), and EntryOf/ExitOf undo the
            // swap, giving 300 and 320 both times. Mean is (300+320)/2 = 310 K, and the pressure
            // difference is outlet minus inlet, so its sign flips with the swap.
            var change = MediumFlowStateChange.CreateFromEntryAndExitConditions(new MassFlow(massFlow), State(2e5, 300), State(1e5, 320));

            Assert.Equal(inletTemperature, change.Inlet.Temperature.Value);
            Assert.Equal(300.0, MediumFlowStateChange.EntryOf(change).Temperature.Value);
            Assert.Equal(320.0, MediumFlowStateChange.ExitOf(change).Temperature.Value);
            Assert.Equal(310.0, change.Mean.Temperature.Value);
            Assert.Equal(massFlow, change.Mean.MassFlow.Value);
            Assert.Equal(change.Outlet.Pressure.Value - change.Inlet.Pressure.Value, change.PressureDifference.Value);
            Assert.Equal(1.5e5, MediumState.ArithmeticMean(State(2e5, 300), State(1e5, 320)).Pressure.Value);
        }

        [Fact]
        public void L8_HeatFlowMeasurementRecord_StoresMagnitude_SignFollowsSideAndTemperatures()
        {
            // Power -5 is stored as magnitude 5: the Inner side reads +5 and the Outer side -5,
            // and the entry difference is 350 - 300 = 50 K.
            var record = new HeatFlowMeasurementRecord(new MassFlow(1), new Temperature(350), new Temperature(300), new Power(-5));

            Assert.Equal(5.0, record.GetHeatFlow(HeatExchangerSide.Inner).Value);
            Assert.Equal(-5.0, record.GetHeatFlow(HeatExchangerSide.Outer).Value);
            Assert.Equal(50.0, record.EntryTemperatureDifference.Value);
        }

        [Fact]
        public void L8_HeatFlowExtendedRecord_TemperatureDifferencesFollowRealFlowDirection()
        {
            // Inner flow is negative, so its inlet is 340 K and its outlet 360 K, while entry and
            // exit remain 360 and 340. The differences use entry and exit: 360 - 300 = 60 and 340
            // - 310 = 30.
            var inner = MediumFlowStateChange.CreateFromEntryAndExitConditions(new MassFlow(-1), State(1e5, 360), State(1e5, 340));
            var outer = MediumFlowStateChange.CreateFromEntryAndExitConditions(new MassFlow(2), State(1e5, 300), State(1e5, 310));
            var record = new HeatFlowExtendedRecord(inner, outer, new Power(1000));

            Assert.Equal(60.0, record.EntryTemperatureDifference.Value, 9);
            Assert.Equal(30.0, record.ExitTemperatureDifference.Value, 9);

            // The new outlet of 380 K replaces the inner outlet of 360 K, so the inner mean
            // becomes (340+380)/2 = 360. Outer is kept as the same instance and the heat flow is
            // unchanged.
            var changed = record.CreateRecordWithSpecifiedInnerOutletStateOf(new MediumFlowState(new MassFlow(-1), State(1e5, 380)));
            Assert.Equal(360.0, changed.Inner.Mean.Temperature.Value, 9);
            Assert.Same(record.Outer, changed.Outer);
            Assert.Equal(1000.0, changed.HeatFlow.Value);
        }

        [Fact]
        public void L8_Shapes_AreaAndPerimeter()
        {
            // The circle's Length acts as a diameter: area π·1² = π and perimeter π·2. The 2×3
            // rectangle gives area 6 and perimeter 10.
            IShape circle = new CircularShape(new Length(2));
            IShape rectangle = new RectangularShape(new Length(2), new Length(3));

            Assert.Equal(Math.PI, circle.Area.Value, 9);
            Assert.Equal(2 * Math.PI, circle.Perimeter.Value, 9);
            Assert.Equal(6.0, rectangle.Area.Value, 9);
            Assert.Equal(10.0, rectangle.Perimeter.Value, 9);
        }

        /// <summary>
        /// A settable weight lets the test change the original after the inverse has wrapped it.
        /// </summary>
        private class FixedWeight : IWeightProvider<Fraction> { public Fraction Weight { get; set; } }

        [Theory]
        [InlineData(0.95, 0.9, true, 0.9)]
        [InlineData(0.9, 0.9, true, 0.9)]
        [InlineData(0.5, 0.9, false, 0.5)]
        public void L8_Weights_InverseFollowsOriginal_PhiIsCappedAtMax(double measured, double max, bool limited, double phi)
        {
            var original = new FixedWeight { Weight = new Fraction(measured) };
            // The inverse reads the original on every access: 1 - 0.95 = 0.05 first, then 0.7
            // after the original is set to 0.3.
            var inverse = new InverseWeightProvider(original);
            Assert.Equal(1 - measured, inverse.Weight.Value, 9);
            original.Weight = new Fraction(0.3);
            Assert.Equal(0.7, inverse.Weight.Value, 9);

            // Measured 0.95 above max 0.9 is capped at 0.9. Measured equal to max also counts as
            // limited, so the cap is inclusive; 0.5 passes through unlimited.
            var phiLimited = new PhiLimited(new Fraction(max), new Fraction(measured));
            Assert.Equal(limited, phiLimited.IsLimited);
            Assert.Equal(phi, phiLimited.Phi.Value);
        }
    }
}
