/*
 * Derives a dimensionless operating pressure number and flow number from dynamic-node float series
 * and stores them as float series under the dynamic node. Missing result nodes are created first.
 * CompleteDataInitalization runs the flow number before the pressure number. Subclasses supply the
 * measured fan data and the chart title.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public abstract class VizTypeVellelioCompPressureFlow : VizTypeVellelioComponent
    {
        /// <summary>
        /// The measured and operating ids share the same values, "PressNumber" and "FlowNumber".
        /// </summary>
        public const string MeasPressureNumberId = "PressNumber";
        public const string MeasEfficiencyId = "Efcy";
        public const string MeasFlowNumberId = "FlowNumber";
        public const string OperatingPressureNumberId = "PressNumber";
        public const string OperatingFlowNumberId = "FlowNumber";

        private const string PressureEntryId = "PressEntryOuter";
        private const string PressureExitId = "PressExitOuter";
        private const string PressureDiffId = "PressDiff";
        private const string DensityId = "Density";
        private const string MassFlowId = "Massflow";
        private const string SpeedCircumferentialId = "SpeedCircumferential";
        private const string DiameterId = "Diameter";

        public override string DataNodeShortName { get { return null; } }

        public VizTypeVellelioCompPressureFlow(string typeId, string componentId) :
            base(typeId, componentId)
        {
        }

        public abstract IEnumerable<VizTypeBase> MeasFanData { get; }
        public abstract string Title { get; }

        public VizTypeSingle OperatingPressureNumber
        {
            get { return GetVizTypeByPathname("Dynamic node\\PressNumber") as VizTypeSingle; }
        }

        public VizTypeSingle OperatingFlowNumber
        {
            get { return GetVizTypeByPathname("Dynamic node\\FlowNumber") as VizTypeSingle; }
        }

        private VizTypeFloat PressureEntry
        {
            get { return GetVizTypeByPathname("Dynamic node\\PressEntryOuter") as VizTypeFloat; }
        }

        private VizTypeFloat PressureDiff
        {
            get { return GetVizTypeByPathname("Dynamic node\\PressDiff") as VizTypeFloat; }
        }

        private VizTypeFloat Density
        {
            get { return GetVizTypeByPathname("Dynamic node\\Density") as VizTypeFloat; }
        }

        private VizTypeFloat MassFlow
        {
            get { return GetVizTypeByPathname("Dynamic node\\Massflow") as VizTypeFloat; }
        }

        /// <summary>
        /// The fallback series is built anew on each read and is not added to the tree. Its length
        /// follows MassFlow, which must then exist.
        /// </summary>
        private VizTypeFloat SpeedCircumferential
        {
            get 
            {
                var result = GetVizTypeByPathname("Dynamic node\\SpeedCircumferential") as VizTypeFloat;

                // If the value is not set the calculations are done with the fixed velocity of 1 m/s.
                if(result != null)
                {
                    return result;
                }

                result = new VizTypeFloat();
                float[] tmp = new float[MassFlow.OrigValue.Count];
                for (int i = 0; i < tmp.Length; i++)
                {
                    tmp[i] = 1;
                }
                result.SetSeries(tmp);
                return result;
            }
        }

        private VizTypeFloat Diameter
        {
            get { return GetVizTypeByPathname("Dynamic node\\Diameter") as VizTypeFloat; }
        }

        /// <summary>
        /// Counts the Value series of the flow number, or returns 0 when it is absent.
        /// </summary>
        public override int IterationsCount
        {
            get
            {
                var val = OperatingFlowNumber;
                if (val == null)
                {
                    return 0;
                }
                return val.Value.Count;
            }
        }

        public override void CompleteDataInitalization()
        {
            base.CompleteDataInitalization();
            InitializeFlowNumber();
            InitializePressureNumber();
        }

        private void InitializePressureNumber()
        {
            VizTypeFloat operPressNumber = OperatingPressureNumber as VizTypeFloat;
            if (operPressNumber == null)
            {
                operPressNumber = new VizTypeFloat();
                (GetVizTypeByPathname(DynamicNodeName) as VizTypeNode).AddNode(OperatingPressureNumberId, operPressNumber);
            }

            // This runs even when the inputs below are missing, in which case a newly created node
            // keeps no series.
            operPressNumber.AssignUnitCategory();
            operPressNumber.PropagateChanges(true);
            // The entry pressure, pressure difference and density series are checked before
            // they are read.
            if (PressureEntry != null && PressureDiff != null && Density != null)
            {
                float[] pr_t1 = PressureDiff.OrigValue.ToArray();
                float[] den_t1 = Density.OrigValue.ToArray();
                float[] speedCircum_t1 = SpeedCircumferential.OrigValue.ToArray();
                // The loop length follows PressDiff, so the Density and speed arrays must be at
                // least as long. Formula 2·Δp/(ρ·u²): Δp=1000, ρ=1.2, u=10 gives 2000/120 ≈ 16.67.
                float[] pressNr_t1 = new float[pr_t1.Length];
                for (int j = 0; j < pr_t1.Length; j++)
                {
                    pressNr_t1[j] = 2 * pr_t1[j] / (den_t1[j] * speedCircum_t1[j] * speedCircum_t1[j]);
                }
                operPressNumber.SetSeries(pressNr_t1);
            }
        }

        private void InitializeFlowNumber()
        {
            VizTypeFloat operFlowNumber = OperatingFlowNumber as VizTypeFloat;
            if(operFlowNumber == null)
            {
                operFlowNumber = new VizTypeFloat();
                (GetVizTypeByPathname(DynamicNodeName) as VizTypeNode).AddNode(OperatingFlowNumberId, operFlowNumber);
            }
            
            operFlowNumber.AssignUnitCategory();
            operFlowNumber.PropagateChanges(true);
            // MassFlow is read before any null check, so it must exist.
            float[] flow_t1 = MassFlow.OrigValue.ToArray();
            if (Density != null && Diameter != null)
            {
                // CompleteIterations is called with Density's count before Diameter's series is
                // read.
                Diameter.CompleteIterations(Density.OrigValue.Count);
                float[] den_t1 = Density.OrigValue.ToArray();
                float[] speedCircum_t1 = SpeedCircumferential.OrigValue.ToArray();
                float[] diam_t1 = Diameter.OrigValue.ToArray();
                // Formula 4·ṁ/(ρ·d²·0.000001·u·π): ṁ=2, ρ=1, d=1000, u=1 gives 8/π ≈ 2.546.
                float[] flowNr_t1 = new float[flow_t1.Length];
                for (int j = 0; j < flow_t1.Length; j++)
                {
                    flowNr_t1[j] = (float)(4 * flow_t1[j] / (den_t1[j] * diam_t1[j] * diam_t1[j] * 0.000001f * speedCircum_t1[j] * Math.PI));
                }
                operFlowNumber.SetSeries(flowNr_t1);
            }
        }
    }
}
