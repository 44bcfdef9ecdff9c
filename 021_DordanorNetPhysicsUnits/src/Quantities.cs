/*
 * Defines one immutable struct per physical quantity, each a thin wrapper over a double that
 * implements IQuantity. Only a few types declare operators. Those operators stay within one type
 * or map to a related one, such as Length times Length giving Area, or Temperature minus
 * Temperature giving TemperatureDifference. Every other type has none, so arithmetic on it goes
 * through Value.
 */
namespace Dordanor.Net.Physics.Units
{
    // Each quantity holds its value in the SI unit of its type (see UnitProvider); ToString shows value and unit.

    public readonly struct Pressure : IQuantity
    {
        /// <summary>
        /// Stores the value as given with no check, so negative, NaN or infinite values are
        /// accepted. default(Pressure) holds 0.
        /// </summary>
        public Pressure(double value) { Value = value; }
        public double Value { get; }
        public override string ToString() => UnitProvider.Format(this);
        /// <summary>
        /// Example: new Pressure(100000) + new Pressure(2500) gives a new Pressure(102500), and
        /// neither operand changes.
        /// </summary>
        public static Pressure operator +(Pressure a, Pressure b) => new Pressure(a.Value + b.Value);
        public static Pressure operator -(Pressure a, Pressure b) => new Pressure(a.Value - b.Value);
        /// <summary>
        /// Division by a plain number supports averaging, as in (p1 + p2) / 2. Dividing by 0 yields
        /// infinity or NaN under double rules rather than throwing.
        /// </summary>
        public static Pressure operator /(Pressure a, double b) => new Pressure(a.Value / b);
    }

    /// <summary>
    /// No minus operator returns a Temperature. The difference of two temperatures has its own
    /// type, while + and / allow averages.
    /// </summary>
    public readonly struct Temperature : IQuantity
    {
        public Temperature(double value) { Value = value; }
        public double Value { get; }
        public override string ToString() => UnitProvider.Format(this);
        public static Temperature operator +(Temperature a, Temperature b) => new Temperature(a.Value + b.Value);
        public static Temperature operator /(Temperature a, double b) => new Temperature(a.Value / b);
        /// <summary>
        /// C# requires &lt; and &gt; to be declared as a pair. Only the strict comparisons exist
        /// here, so &lt;= and &gt;= do not compile for Temperature.
        /// </summary>
        public static bool operator <(Temperature a, Temperature b) => a.Value < b.Value;
        public static bool operator >(Temperature a, Temperature b) => a.Value > b.Value;
        /// <summary>
        /// Example: new Temperature(310) - new Temperature(300) gives TemperatureDifference(10).
        /// </summary>
        public static TemperatureDifference operator -(Temperature a, Temperature b) => new TemperatureDifference(a.Value - b.Value);
    }

    /// <summary>
    /// TemperatureDifference has no operators, so it cannot be added back to a Temperature
    /// directly; combine their Values instead.
    /// </summary>
    public readonly struct TemperatureDifference : IQuantity { public TemperatureDifference(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }

    /// <summary>
    /// Example: (MassFlow(2) + MassFlow(4)) / 2 gives MassFlow(3). MassFlow has no subtraction or
    /// comparison.
    /// </summary>
    public readonly struct MassFlow : IQuantity
    {
        public MassFlow(double value) { Value = value; }
        public double Value { get; }
        public override string ToString() => UnitProvider.Format(this);
        public static MassFlow operator +(MassFlow a, MassFlow b) => new MassFlow(a.Value + b.Value);
        public static MassFlow operator /(MassFlow a, double b) => new MassFlow(a.Value / b);
    }

    /// <summary>
    /// VolumeFlow and the other single-line types declare no arithmetic or equality operators, so
    /// == on them does not compile. Compare or combine their Value instead.
    /// </summary>
    public readonly struct VolumeFlow : IQuantity { public VolumeFlow(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct Power : IQuantity { public Power(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    /// <summary>
    /// Dimensionless is a separate type from Fraction and MixingRatio, so Fraction's operators do
    /// not apply to it.
    /// </summary>
    public readonly struct Dimensionless : IQuantity { public Dimensionless(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }

    /// <summary>
    /// Fraction has only subtraction and the inclusive comparisons, enough for a range check such
    /// as f &gt;= lower &amp;&amp; f &lt;= upper. The operators &lt; and &gt; are not declared.
    /// </summary>
    public readonly struct Fraction : IQuantity
    {
        public Fraction(double value) { Value = value; }
        public double Value { get; }
        public override string ToString() => UnitProvider.Format(this);
        /// <summary>
        /// Example: Fraction(0.8) - Fraction(0.3) gives Fraction(0.5) within double rounding.
        /// Nothing keeps the result inside any range.
        /// </summary>
        public static Fraction operator -(Fraction a, Fraction b) => new Fraction(a.Value - b.Value);
        public static bool operator <=(Fraction a, Fraction b) => a.Value <= b.Value;
        public static bool operator >=(Fraction a, Fraction b) => a.Value >= b.Value;
    }

    /// <summary>
    /// MixingRatio shares no operators with Fraction, so a value of one type must be rewrapped
    /// through Value to use the other.
    /// </summary>
    public readonly struct MixingRatio : IQuantity { public MixingRatio(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }

    public readonly struct Length : IQuantity
    {
        public Length(double value) { Value = value; }
        public double Value { get; }
        public override string ToString() => UnitProvider.Format(this);
        public static Length operator +(Length a, Length b) => new Length(a.Value + b.Value);
        /// <summary>
        /// Only scalar-first scaling is declared: 2.5 * Length(4) gives Length(10), but Length(4) *
        /// 2.5 does not compile.
        /// </summary>
        public static Length operator *(double a, Length b) => new Length(a * b.Value);
        /// <summary>
        /// Example: Length(2) * Length(3) gives Area(6), the product of the two SI values.
        /// </summary>
        public static Area operator *(Length a, Length b) => new Area(a.Value * b.Value);
    }

    public readonly struct Area : IQuantity
    {
        public Area(double value) { Value = value; }
        public double Value { get; }
        public override string ToString() => UnitProvider.Format(this);
        /// <summary>
        /// Area can only be divided by a number, so Area(6) / 2 gives Area(3). There is no Area
        /// addition and no Area / Length.
        /// </summary>
        public static Area operator /(Area a, double b) => new Area(a.Value / b);
    }

    /// <summary>
    /// No operator links Volume to Length or Area. A volume from area times length has to be built
    /// as new Volume(area.Value * length.Value).
    /// </summary>
    public readonly struct Volume : IQuantity { public Volume(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct Time : IQuantity { public Time(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct Velocity : IQuantity { public Velocity(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct Acceleration : IQuantity { public Acceleration(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    /// <summary>
    /// Angle and Revolution are distinct types, and no code here converts between them.
    /// </summary>
    public readonly struct Angle : IQuantity { public Angle(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct Revolution : IQuantity { public Revolution(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct Frequency : IQuantity { public Frequency(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    /// <summary>
    /// Mass, Density and SpecificVolume declare no operators relating them, so products such as
    /// density times volume are computed on Value.
    /// </summary>
    public readonly struct Mass : IQuantity { public Mass(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct Density : IQuantity { public Density(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct SpecificVolume : IQuantity { public SpecificVolume(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct Force : IQuantity { public Force(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct Torque : IQuantity { public Torque(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    /// <summary>
    /// Energy and Enthalpy are separate types, so one cannot be passed where the other is expected.
    /// </summary>
    public readonly struct Energy : IQuantity { public Energy(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct Enthalpy : IQuantity { public Enthalpy(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct HeatCapacity : IQuantity { public HeatCapacity(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct VolumetricHeatCapacity : IQuantity { public VolumetricHeatCapacity(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct HeatCapacityFlow : IQuantity { public HeatCapacityFlow(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct HeatTransitionCoefficient : IQuantity { public HeatTransitionCoefficient(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct ThermalConductivity : IQuantity { public ThermalConductivity(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct ThermalResistance : IQuantity { public ThermalResistance(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct ThermalResistanceCoefficient : IQuantity { public ThermalResistanceCoefficient(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct PowerDensity : IQuantity { public PowerDensity(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct MassFluxDensity : IQuantity { public MassFluxDensity(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    /// <summary>
    /// DynamicViscosity and KinematicViscosity are distinct types, and no operator converts between
    /// them.
    /// </summary>
    public readonly struct DynamicViscosity : IQuantity { public DynamicViscosity(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct KinematicViscosity : IQuantity { public KinematicViscosity(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct SpecificConsumption : IQuantity { public SpecificConsumption(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct Emission : IQuantity { public Emission(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct ElectricVoltage : IQuantity { public ElectricVoltage(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct ElectricCurrent : IQuantity { public ElectricCurrent(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct ElectricResistance : IQuantity { public ElectricResistance(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct ElectricCharge : IQuantity { public ElectricCharge(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct Capacitance : IQuantity { public Capacitance(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
    public readonly struct ElectricEntropy : IQuantity { public ElectricEntropy(double value) { Value = value; } public double Value { get; } public override string ToString() => UnitProvider.Format(this); }
}
