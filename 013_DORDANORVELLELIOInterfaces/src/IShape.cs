using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IShape
    {
        /// <summary>
        /// In m²
        /// </summary>
        Area Area { get; }
        /// <summary>
        /// In m
        /// </summary>
        Length Perimeter { get; }
    }
}
