using Dordanor.Net.Physics.Units;
using System.Text;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// Provides inner- and outer- state and the exchanged heat rate
    /// </summary>
    public class HeatFlowExtendedRecord : IHeatFlowExtendedRecord
    {
        /// <summary>
        /// This is a shared static instance; it is safe to share only because the record and its
        /// states expose no setters.
        /// </summary>
        public static readonly HeatFlowExtendedRecord AllZerosRecord =
            new HeatFlowExtendedRecord(
                new MediumFlowStateChange(new MediumFlowState(new MassFlow(0), new Pressure(0), new Temperature(0)),
                    new MediumFlowState(new MassFlow(0), new Pressure(0), new Temperature(0))),
                new MediumFlowStateChange(new MediumFlowState(new MassFlow(0), new Pressure(0), new Temperature(0)),
                    new MediumFlowState(new MassFlow(0), new Pressure(0), new Temperature(0))),
                new Power(0));

        /// <summary>
        /// Create instance of HeatFlowRecord
        /// </summary>
        /// <param name="mediumFlowStateChangeInner">State change of inner medium</param>
        /// <param name="mediumFlowStateChangeOuter">State change of outer medium</param>
        /// <param name="heatFlow">Exchanged heat</param>
        public HeatFlowExtendedRecord(MediumFlowStateChange mediumFlowStateChangeInner, MediumFlowStateChange mediumFlowStateChangeOuter,Power heatFlow)
        {
            Inner = mediumFlowStateChangeInner;
            Outer = mediumFlowStateChangeOuter;
            HeatFlow = heatFlow;
        }

        /// <summary>
        /// Entry temperature difference between inner and outer properties
        /// TD = Inner(Temperature) - Outer(Temperature)
        /// </summary>
        public TemperatureDifference EntryTemperatureDifference
        {
            get
            {
                // EntryOf is used instead of Inlet so that reversed flow, with negative mass flow
                // on both states, picks the physical entry.
                Temperature temperatureInner = MediumFlowStateChange.EntryOf(Inner).Temperature;
                Temperature temperatureOuter = MediumFlowStateChange.EntryOf(Outer).Temperature;
                return temperatureInner - temperatureOuter;
            }
        }

        /// <summary>
        /// Exit temperature difference between inner and outer properties
        /// TD = Inner(Temperature) - Outer(Temperature)
        /// </summary>
        public TemperatureDifference ExitTemperatureDifference
        {
            get
            {
                // ExitOf is used for the same reason, so the exit difference follows the real flow
                // direction.
                Temperature temperatureInner = MediumFlowStateChange.ExitOf(Inner).Temperature;
                Temperature temperatureOuter = MediumFlowStateChange.ExitOf(Outer).Temperature;
                return temperatureInner - temperatureOuter;
            }
        }

        /// <summary>
        /// Exchanged heat :HeatFlow 
        /// </summary>
        public Power HeatFlow { get; }
        
        /// <summary>
        /// State change of inner medium
        /// </summary>
        public MediumFlowStateChange Inner { get; }

        /// <summary>
        /// State change of outer medium
        /// </summary>
        public MediumFlowStateChange Outer { get; }

        /// <summary>
        /// Shallow copy, used to replace Inner inlet state
        /// </summary>
        /// <param name="inletFlowStateInner">new inlet state to be used in creation of new record</param>
        public HeatFlowExtendedRecord CreateRecordWithSpecifiedInnerInletStateOf(MediumFlowState inletFlowStateInner)
        {
            // The new state change recomputes Mean from the new inlet, while Outer and HeatFlow
            // are reused unchanged and are not recalculated.
            return new HeatFlowExtendedRecord(new MediumFlowStateChange(inletFlowStateInner, Inner.Outlet),Outer, HeatFlow);
        }

        /// <summary>
        /// Shallow copy, used to replace Inner Outlet state
        /// </summary>
        /// <param name="outletFlowStateInner">new outlet state to be used in creation of new record</param>
        public HeatFlowExtendedRecord CreateRecordWithSpecifiedInnerOutletStateOf(MediumFlowState outletFlowStateInner)
        {
            // Mean is recomputed; HeatFlow is kept as is, even though it may no longer match the
            // new outlet.
            return new HeatFlowExtendedRecord(new MediumFlowStateChange(Inner.Inlet, outletFlowStateInner), Outer, HeatFlow);
        }
        /// <summary>
        /// Shallow copy, used to replace Outer inlet state state
        /// </summary>
        /// <param name="inletFlowStateOuter">new outer inlet state to be used in creation of new record</param>
        public HeatFlowExtendedRecord CreateRecordWithSpecifiedOuterInletStateOf(MediumFlowState inletFlowStateOuter)
        {
            // Only the outer inlet changes; Inner and HeatFlow are kept as they are.
            return new HeatFlowExtendedRecord(Inner,new MediumFlowStateChange(inletFlowStateOuter, Outer.Outlet), HeatFlow);
        }
        /// <summary>
        /// Shallow copy, used to replace Outer outlet state
        /// </summary>
        /// <param name="outletFlowStateOuter">new outer outlet state to be used in creation of new record</param>
        public HeatFlowExtendedRecord CreateRecordWithSpecifiedOuterOutletStateOf(MediumFlowState outletFlowStateOuter)
        {
            // Only the outer outlet changes; Inner and HeatFlow are kept as they are.
            return new HeatFlowExtendedRecord(Inner,new MediumFlowStateChange(Outer.Inlet, outletFlowStateOuter), HeatFlow);
        }

        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            // The mass flows in this output are read from Inlet, and the entry temperature
            // difference uses EntryOf, so with reversed flow the inlet lines show the physical
            // exit.
            s.Append("exchanged heat:             ").AppendLine(HeatFlow.ToString());

            s.Append("\nETD:                      ").AppendLine(EntryTemperatureDifference.ToString());
            s.Append("\ninner mass flow:          ").AppendLine(Inner.Inlet.MassFlow.ToString());
            s.Append("\ninner inlet pressure:     ").AppendLine(Inner.Inlet.Pressure.ToString());
            s.Append("\ninner outlet pressure:    ").AppendLine(Inner.Outlet.Pressure.ToString());
            s.Append("\ninner inlet temperature:  ").AppendLine(Inner.Inlet.Temperature.ToString());
            s.Append("\ninner outlet temperature: ").AppendLine(Inner.Outlet.Temperature.ToString());
            s.Append("\ninner mean pressure:      ").AppendLine(Inner.Mean.Pressure.ToString());
            s.Append("\ninner mean temperature:   ").AppendLine(Inner.Mean.Temperature.ToString());
                                                     
            s.Append("\nouter mass flow:          ").AppendLine(Outer.Inlet.MassFlow.ToString());
            s.Append("\nouter inlet pressure:     ").AppendLine(Outer.Inlet.Pressure.ToString());
            s.Append("\nouter outlet pressure:    ").AppendLine(Outer.Outlet.Pressure.ToString());
            s.Append("\nouter inlet temperature:  ").AppendLine(Outer.Inlet.Temperature.ToString());
            s.Append("\nouter outlet temperature: ").AppendLine(Outer.Outlet.Temperature.ToString());
            s.Append("\nouter mean pressure:      ").AppendLine(Outer.Mean.Pressure.ToString());
            s.Append("\nouter mean temperature:   ").AppendLine(Outer.Mean.Temperature.ToString());
            return s.ToString();
        }
    }
}
