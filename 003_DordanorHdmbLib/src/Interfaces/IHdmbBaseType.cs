/*
 * Common contract for structure items: a read-only ID, a tag registry with exact and similarity
 * lookups, a settable default translation, per-culture lookup backed by a multilingual dictionary
 * supplied through SetMultiLingualDictionary, and a settable output position string.
 */
using System.Collections.Generic;
using System.Globalization;
using Dordanor.Translation;

namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbBaseType
    {
        string ID { get; }
        void RegisterTag(string tag);
        void UnRegisterTag(string tag);
        bool HasTag(string tag);
        IList<string> GetSimilarTags(string tag);
        string GetSimilarTag(string tag);
        string DefaultTranslation { get; set; }
        string GetTranslation(CultureInfo cultureInfo);
        void SetMultiLingualDictionary(IMultilingualDictionary multilingualDictionary);
        string OutputPosition { get; set; }
    }
}
