using DORDANOR.Common.Core.Events;

namespace DORDANOR.Common.Core
{
    /// <summary>
    ///     Provides the current format type of the graphic
    /// </summary>
    public interface ICurrentSettingsProvider
    {
        /// <summary>
        /// Format that ComponentLabelChangedEvent announces.
        /// </summary>
        ComponentLabelFormat LabelFormat { get; }
    }
}
