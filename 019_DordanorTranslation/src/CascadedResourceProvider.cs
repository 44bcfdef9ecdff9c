/*
 * Serves translated strings for one culture from a map of text id to culture name to text, and
 * hands any id it lacks to an optional parent provider, so providers can be chained. Each lookup
 * checks the local map first and only then asks the parent. The map passed in is kept by
 * reference, and the culture is narrowed to en-US or de-DE once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Dordanor.Translation
{
    public class CascadedResourceProvider : ILocalizedResourceProvider, IMultilingualDictionary
    {
        private readonly Dictionary<string, Dictionary<string, string>> _translations;
        private readonly ILocalizedResourceProvider _parentLookup;
        private readonly CultureInfo _culture;

        public CascadedResourceProvider(CultureInfo culture, Dictionary<string, Dictionary<string, string>> translations)
            : this(culture, translations, null)
        {
        }

        public CascadedResourceProvider(CultureInfo culture, Dictionary<string, Dictionary<string, string>> translations, ILocalizedResourceProvider parentLookup)
        {
            if (culture == null)
                throw new ArgumentNullException("culture");
            if (translations == null)
                throw new ArgumentNullException("translations");

            // Any other culture is replaced by en-US, so _culture.Name is always one of these two;
            // for example fr-FR, or a neutral "de" whose Name is just "de", both end up as en-US.
            if (culture.Name != "en-US" && culture.Name != "de-DE")
                culture = CultureInfo.CreateSpecificCulture("en-US");

            _culture = culture;
            _translations = translations;
            _parentLookup = parentLookup;
        }

        /// <summary>
        /// Reads the whole file as XML text, builds the map with CreateMultilingual and uses the
        /// current UI culture, which the main constructor then narrows; this provider has no
        /// parent.
        /// </summary>
        public CascadedResourceProvider(string dataSource)
            : this(
                CultureInfo.CurrentUICulture,
                MultilingualDictionaryCreator.CreateMultilingual(File.ReadAllText(dataSource)))
        {
        }

        public string GetTranslation(string keyText)
        {
            // An id found here that has no value for the culture name makes the inner indexer
            // throw KeyNotFoundException, without falling back to the parent.
            if (_translations.ContainsKey(keyText))
                return _translations[keyText][_culture.Name];
            if(_parentLookup != null)
                return _parentLookup.GetTranslation(keyText);

            throw new KeyNotFoundException("keyText");
        }

        public string TryGetTranslation(string keyText)
        {
            if (_translations.ContainsKey(keyText))
                return _translations[keyText][_culture.Name];
            if (_parentLookup != null)
                return _parentLookup.GetTranslation(keyText);

            // Reached only when the id is missing here and there is no parent.
            return string.Empty;
        }

        public ILocalizedResourceProvider Parent
        {
            get { return _parentLookup; }
        }

        public CultureInfo Culture
        {
            get { return _culture; }
        }

        /// <summary>
        /// Gibt ein Dictionary mit allen Übersetzungen der angefragten Id zurück.
        /// </summary>
        public Dictionary<string, string> GetTranslations(string id)
        {
            if (_translations.ContainsKey(id))
                return _translations[id];
            // With no parent, an unknown id yields a new empty dictionary. Otherwise the parent
            // must also implement IMultilingualDictionary, or the cast throws
            // InvalidCastException.
            if (_parentLookup == null) 
                return new Dictionary<string, string>();
            return ((IMultilingualDictionary)_parentLookup).GetTranslations(id);
        }

        /// <summary>
        /// Gibt die Position auf der nach Reihenfolge die Ressource dieser ID ist zurück
        /// Bsp.: "Text1" ist die Ressource an erster Position -> Rückgabe 0
        /// Bsp.: "Text3" ist die Ressource an dritter Position -> Rückgabe 2
        /// Falls der Text nicht existiert, wird -1 zurückgegeben. 
        /// </summary>
        public int GetIndexOf(string id)
        {
            if (_translations.ContainsKey(id))
            {
                // The index is the id's position in the key enumeration, found by a linear scan
                // that calls ElementAt for each step.
                for (var i = 0; i < _translations.Count; i++ )
                {
                    if (id == _translations.Keys.ElementAt(i))
                        return i;
                }
            }
            // An id found only in a parent gets its position in the parent's map, not offset by
            // this map's size; an id first in the parent returns 0 even if this map holds five
            // ids.
            if (_parentLookup != null)
                return ((IMultilingualDictionary)_parentLookup).GetIndexOf(id);
            return -1;
        }
    }
}
