using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces.DataTypes
{
    /// <summary>
    /// Providing the weight which has the complimentary value of another <see cref="IWeightProvider{TValue}"/>
    /// </summary>
    public class InverseWeightProvider : IWeightProvider<Fraction>
    {
        /// <summary>
        /// The other provider is read on every access, so the weight follows its changes instead of
        /// being fixed at construction.
        /// </summary>
        private readonly IWeightProvider<Fraction> _originalWeightProvider;

        public InverseWeightProvider(IWeightProvider<Fraction> original)
        {
            _originalWeightProvider = original;
        }

        /// <summary>
        ///  Weight which has the complimentary value of another <see cref="IWeightProvider{TValue}"/>
        /// </summary>
        public Fraction Weight
        {
            // The weight is the complement of the other provider's weight; for example, 0.3 gives
            // 0.7. The result stays in 0 to 1 only if the other weight does.
            get { return new Fraction(1.0) - _originalWeightProvider.Weight; }
        }
    }
}
