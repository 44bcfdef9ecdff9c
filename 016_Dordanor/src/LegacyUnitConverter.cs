/*
 * Maps unit-group types to integer codes, which are returned as EUnit values. A single eagerly
 * built instance fills a Dictionary once from its constructor. ConvertUnitGroup then does plain
 * exact-type lookups against that table, which is never changed after Init.
 */
using Dordanor.Net.Physics.Units;
using System;
using System.Collections.Generic;

public class LegacyUnitConverter
{
  /// <summary>
  /// Created when the class is first used, so Init runs exactly once before any lookup through
  /// Instance.
  /// </summary>
  private static readonly LegacyUnitConverter instance_ = new LegacyUnitConverter();
  /// <summary>
  /// Keyed by exact Type; each value is cast to EUnit on lookup.
  /// </summary>
  private Dictionary<Type, int> legacyUnitMapping_;

  public static LegacyUnitConverter Instance
  {
    get
    {
      return LegacyUnitConverter.instance_;
    }
  }

  private LegacyUnitConverter()
  {
    this.Init();
  }

  /// <summary>
  /// Returns EUnit.Unknown for any type not in the table, including subclasses of a mapped type, since
  /// lookup is by exact Type.
  /// </summary>
  public EUnit ConvertUnitGroup(Type unitType)
  {
    // A null unitType makes ContainsKey throw ArgumentNullException.
    return !this.legacyUnitMapping_.ContainsKey(unitType) ? EUnit.Unknown : (EUnit) this.legacyUnitMapping_[unitType];
  }

  private void Init()
  {
    // Guard keeps Init idempotent if it is called again.
    if (this.legacyUnitMapping_ != null)
      return;
    // Dictionary.Add throws on a duplicate key, so each type may appear only once. Values may
    // repeat, however: Dimensionless and MixingRatio share 15872, Temperature and
    // TemperatureDifference share 2048, and Energy and Torque share 2304. The mapping therefore
    // cannot be inverted back to a single type.
    this.legacyUnitMapping_ = new Dictionary<Type, int>();
    this.legacyUnitMapping_.Add(typeof (Acceleration), 6656);
    this.legacyUnitMapping_.Add(typeof (Angle), 5376);
    this.legacyUnitMapping_.Add(typeof (Area), 3072);
    this.legacyUnitMapping_.Add(typeof (Capacitance), 20480);
    this.legacyUnitMapping_.Add(typeof (Density), 16384);
    this.legacyUnitMapping_.Add(typeof (Dimensionless), 15872);
    this.legacyUnitMapping_.Add(typeof (DynamicViscosity), 16896);
    this.legacyUnitMapping_.Add(typeof (ElectricCharge), 20224);
    this.legacyUnitMapping_.Add(typeof (ElectricCurrent), 19968);
    this.legacyUnitMapping_.Add(typeof (ElectricEntropy), 6912);
    this.legacyUnitMapping_.Add(typeof (ElectricResistance), 19712);
    this.legacyUnitMapping_.Add(typeof (ElectricVoltage), 5120);
    this.legacyUnitMapping_.Add(typeof (Emission), 19200);
    this.legacyUnitMapping_.Add(typeof (Energy), 2304);
    this.legacyUnitMapping_.Add(typeof (Enthalpy), 2560);
    this.legacyUnitMapping_.Add(typeof (Force), 4864);
    this.legacyUnitMapping_.Add(typeof (Fraction), 16129);
    this.legacyUnitMapping_.Add(typeof (Frequency), 16128);
    this.legacyUnitMapping_.Add(typeof (HeatCapacity), 16640);
    this.legacyUnitMapping_.Add(typeof (HeatTransitionCoefficient), 1792);
    this.legacyUnitMapping_.Add(typeof (KinematicViscosity), 17152);
    this.legacyUnitMapping_.Add(typeof (Length), 2816);
    this.legacyUnitMapping_.Add(typeof (Mass), 3840);
    this.legacyUnitMapping_.Add(typeof (MassFlow), 768);
    this.legacyUnitMapping_.Add(typeof (MassFluxDensity), 4352);
    this.legacyUnitMapping_.Add(typeof (MixingRatio), 15872);
    this.legacyUnitMapping_.Add(typeof (Power), 1280);
    this.legacyUnitMapping_.Add(typeof (PowerDensity), 17920);
    this.legacyUnitMapping_.Add(typeof (Pressure), 256);
    this.legacyUnitMapping_.Add(typeof (Revolution), 3584);
    this.legacyUnitMapping_.Add(typeof (SpecificConsumption), 19456);
    this.legacyUnitMapping_.Add(typeof (SpecificVolume), 17664);
    this.legacyUnitMapping_.Add(typeof (Temperature), 2048);
    this.legacyUnitMapping_.Add(typeof (TemperatureDifference), 2048);
    this.legacyUnitMapping_.Add(typeof (ThermalConductivity), 6144);
    this.legacyUnitMapping_.Add(typeof (ThermalResistance), 18176);
    this.legacyUnitMapping_.Add(typeof (ThermalResistanceCoefficient), 4608);
    this.legacyUnitMapping_.Add(typeof (Time), 4096);
    this.legacyUnitMapping_.Add(typeof (Torque), 2304);
    this.legacyUnitMapping_.Add(typeof (Velocity), 1024);
    this.legacyUnitMapping_.Add(typeof (Volume), 3328);
    this.legacyUnitMapping_.Add(typeof (VolumeFlow), 512);
    this.legacyUnitMapping_.Add(typeof (VolumetricHeatCapacity), 17408);
  }
}
