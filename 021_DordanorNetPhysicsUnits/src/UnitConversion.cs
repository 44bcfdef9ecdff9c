namespace Dordanor.Net.Physics.Units
{
    /// <summary>
    /// A linear conversion of one unit to the SI unit of its quantity: si = value * Factor + Offset.
    /// </summary>
    public sealed class UnitConversion
    {
        public UnitConversion(double factor, double offset = 0.0)
        {
            Factor = factor;
            Offset = offset;
        }

        public double Factor { get; }

        public double Offset { get; }

        public double ToSi(double value) => value * Factor + Offset;

        public double FromSi(double siValue) => (siValue - Offset) / Factor;
    }
}
