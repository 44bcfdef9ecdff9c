using System.Collections.ObjectModel;
using DORDANOR.VELLELIO.Interfaces.DataTypes;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// To create, iterate or remove caclulators for specific media.
    /// </summary>
    /// <remarks>Should not be used by a simulation approach. This interface is for general management of media.</remarks>
    public interface IMediaCalculatorProvider
    {
        /// <summary>
        /// Gets a calculator by name; use TryGetMediumCalculator when the name may be unknown.
        /// </summary>
        IVellelioMedium GetMediumCalculator(string name);
        bool TryGetMediumCalculator(string name, out IVellelioMedium medium);
        /// <summary>
        /// Holds the known medium types and cannot be changed by callers.
        /// </summary>
        ReadOnlyCollection<MediumTypeDefinition> MediumTypeDefinitions { get; }
    }
}
