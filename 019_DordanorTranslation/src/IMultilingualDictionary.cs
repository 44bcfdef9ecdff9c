using System.Collections.Generic;

namespace Dordanor.Translation
{
    /// <summary>
    /// Gives access to all languages of an id and its position, passing misses on to parent
    /// providers.
    /// </summary>
    public interface IMultilingualDictionary
    {
        /// <summary>
        /// Gibt ein Dictionary mit allen Übersetzungen der angefragten Id zurück.
        /// </summary>
        Dictionary<string, string> GetTranslations(string id);

        /// <summary>
        /// Gibt die Position auf der nach Reihenfolge die Ressource dieser ID ist zurück
        /// Bsp.: "Text1" ist die Ressource an erster Position -> Rückgabe 0
        /// Bsp.: "Text3" ist die Ressource an dritter Position -> Rückgabe 2
        /// Falls der Text nicht existiert, wird -1 zurückgegeben. 
        /// </summary>
        int GetIndexOf(string id);
    }
}
