using System;
using System.Collections.Generic;
using System.Linq;

namespace Dordanor.HdmbLib.Types
{
    /// <summary>
    /// Container behalter in dem ImportElemente, SearchObjekte etc. zur Laufzeit aufbewahrt und ein int-Key vergeben werden kann.
    /// Dieser Key soll anstatt der Import-Element-Id für die Identifikation bei der HDMB-Struktur und den Werten verwendet werden.
    /// Pro Datei soll es genau eine Repository geben.
    /// </summary>
    public class ManagedObjectRepository
    {
        private readonly Dictionary<int, Object> _managedObjectDictionary = new Dictionary<int, Object>();
        private readonly Random _randomNumberGenerator = new Random();

        public void Clear()
        {
            _managedObjectDictionary.Clear();
        }

        /// <summary>
        /// Elementt speichern und eine int-Key ermitteln
        /// </summary>
        /// <param name="element"></param>
        /// <returns>ermittelter Key</returns>
        public int AddElement(object element)
        {
            // The key is drawn at random from the positive int range and never collides with a key
            // already stored.
            int key = CreateRandomNumber();
            _managedObjectDictionary.Add(key, element);
            return key;
        }

        /// <summary>
        /// Element via Key entfernen
        /// </summary>
        /// <param name="id"></param>
        public void RemoveElement(int id)
        {
            // Unknown keys are ignored rather than raising an error.
            if (_managedObjectDictionary.ContainsKey(id))
            {
                _managedObjectDictionary.Remove(id);
            }
        }

        /// <summary>
        /// Elementt via Key ermitteln
        /// </summary>
        /// <param name="id"></param>
        /// <returns>gefundenes Element oder <code>null</code></returns>
        public object GetElement(int id)
        {
            // A stored null and a missing key both return null and cannot be told apart.
            return _managedObjectDictionary.ContainsKey(id) ? _managedObjectDictionary[id] : null;
        }

        /// <summary>
        /// ermittle alle Elemente dessen realer Typ einem angegebenen Übergabetyp entspricht
        /// </summary>
        /// <typeparam name="T">gewünschter Elementtyp</typeparam>
        /// <returns></returns>
        public IEnumerable<T> GetElementsOfType<T>()
        {
            // ToList takes a snapshot, so later changes to the repository do not affect the
            // returned sequence.
            return _managedObjectDictionary.Values.OfType<T>().ToList();
        }


        /// <summary>
        /// Random.Next returns values from 0 to int.MaxValue minus 1, so keys are always positive;
        /// 0 is redrawn so it can serve as "no key". The loop slows down only as the dictionary
        /// nears about 2.1 billion entries.
        /// </summary>
        private int CreateRandomNumber()
        {
            int number;
            do
            {
                number = _randomNumberGenerator.Next();
            } while (_managedObjectDictionary.ContainsKey(number) || number == 0);

            return number;
        }
    }
}
