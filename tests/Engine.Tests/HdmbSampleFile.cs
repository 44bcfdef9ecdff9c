using System;
using System.Collections.Generic;
using System.Linq;
using Dordanor.Diagnostics;
using Dordanor.HdmbLib.Interfaces;
using Dordanor.HdmbLib.Types;
using Unity;

namespace Engine.Tests
{
    /// <summary>One dynamic float value of a sample file: one entry of Values per iteration.</summary>
    public class SampleValue
    {
        public SampleValue(string component, string id, string unit, string quantity, params float[] values)
        {
            Component = component; Id = id; Unit = unit; Quantity = quantity; Values = values;
        }
        public string Component { get; }
        public string Id { get; }
        public string Unit { get; }
        /// <summary>Unit group the loader turns into a unit category (e.g. "Pressure"); null for none.</summary>
        public string Quantity { get; }
        public float[] Values { get; }
        /// <summary>Registered and written as a long (integer) value instead of a float.</summary>
        public bool IsLong { get; set; }
    }

    /// <summary>
    /// Writes sample HDMB files through HdmbDocument's own save path: a VELLELIO_SIM_PARAMETER1
    /// component (static bool IsTransient, dynamic float Time in s, or OPNumber when not
    /// transient) plus one component per distinct SampleValue.Component (type "T_" + name).
    /// </summary>
    public static class HdmbSampleFile
    {
        public const string SimComponent = "VELLELIO_SIM_PARAMETER1";

        public static IUnityContainer CreateContainer()
        {
            var container = new UnityContainer();
            container.RegisterInstance<ILogger>(Logger.GetLogger("Engine.Tests"));
            return container;
        }

        /// <param name="beforeClose">Runs while the document is still open (e.g. for SaveAsXml).</param>
        public static void Write(string path, bool isTransient, float[] axis, SampleValue[] values, Action<HdmbDocument> beforeClose = null)
        {
            var doc = new HdmbDocument(CreateContainer());
            doc.SetFileName(path);
            var axisId = isTransient ? "Time" : "OPNumber";
            var simType = doc.RegisterType("VELLELIO_SIM_PARAMETER");
            simType.StaticValues.RegisterBoolValue("IsTransient");
            SetUnitGroup(simType.DynamicValues.RegisterFloatValue(axisId, isTransient ? "s" : "-"), isTransient ? "Time" : null);
            var components = new Dictionary<string, IHdmbComponent>();
            foreach (var group in values.GroupBy(v => v.Component))
            {
                var type = doc.RegisterType("T_" + group.Key);
                foreach (var value in group)
                    SetUnitGroup(value.IsLong ? type.DynamicValues.RegisterLongValue(value.Id, value.Unit) : type.DynamicValues.RegisterFloatValue(value.Id, value.Unit), value.Quantity);
            }
            var sim = doc.CreateComponent("VELLELIO_SIM_PARAMETER", SimComponent);
            sim.GetStaticVal().SetBoolValue("IsTransient", isTransient);
            foreach (var name in values.Select(v => v.Component).Distinct())
                components[name] = doc.CreateComponent("T_" + name, name);
            for (int i = 0; i < axis.Length; i++)
            {
                sim.AddIteration().SetFloatValue(axisId, axis[i]);
                var iterations = components.ToDictionary(c => c.Key, c => c.Value.AddIteration());
                foreach (var value in values)
                    if (value.IsLong) iterations[value.Component].SetLongValue(value.Id, (int)value.Values[i]);
                    else iterations[value.Component].SetFloatValue(value.Id, value.Values[i]);
            }
            beforeClose?.Invoke(doc);
            doc.Close();
        }

        private static void SetUnitGroup(IHdmbBaseType value, string quantity)
        {
            if (quantity == null) return;
            var withUnit = (IHdmbBaseTypeValue)value;
            withUnit.UnitGroup = quantity;
            withUnit.UnitInfo1 = "None";
            withUnit.UnitInfo2 = "None";
        }
    }
}
