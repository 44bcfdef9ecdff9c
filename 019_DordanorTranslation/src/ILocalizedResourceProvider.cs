using System.Globalization;

namespace Dordanor.Translation
{
    /// <summary>
    /// A provider is fixed to one culture; callers swap providers to change language.
    /// </summary>
    public interface ILocalizedResourceProvider
    {
        /// <summary>
        /// Das Culture der Übersetzung
        /// </summary>
        CultureInfo Culture { get; }

        /// <summary>
        /// May throw when the id is not found.
        /// </summary>
        string GetTranslation(string keyText);
    }
}
