namespace DORDANOR.VELLELIO.Lab.Utilities
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents a collection of deferred key-value pairs. Upon calling of the Indexer[key] or TryGetValue(key,value), the function will be executed and the key-value will be added to the underlying dictionary
    /// and will be marked as non-postponed.
    /// </summary>
    /// <typeparam name="TValue">Type of the value of dictionary.</typeparam>
    /// <typeparam name="TKey">Type of the key of dictionary.</typeparam>
    public class PostponedDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();
        private Dictionary<TKey, CreateValue<TKey, TValue>> _postponed = new Dictionary<TKey, CreateValue<TKey, TValue>>();

        /// <summary>
        /// Allows the creation of a a key-value with a function delegate. The intended use is to deffer creation of a value.
        /// Use <see cref="HasPostponedValues"/> to see if any values have yet not been evaluated. Use <see cref="CreateDelayed"/> to create the next portion of
        /// delayed key-pair values.
        /// </summary>
        /// <param name="key">Key of delegate.</param>
        /// <param name="createValue">Deferred function for creating a value given the <paramref name="key"/>.</param>
        public void AddDelayed(TKey key, CreateValue<TKey, TValue> createValue)
        {
            // Only evaluated keys are checked here; a key that is already postponed is rejected by
            // _postponed.Add.
            if (_dictionary.ContainsKey(key))
            {
                throw new ArgumentException(key.ToString());
            }

            _postponed.Add(key, createValue);
        }

        /// <summary>
        /// Creates the next <paramref name="portion"/> of postponed values.
        /// </summary>
        /// <param name="portion">Amount of postponed values to create. If less than zero, all postponed actions will be evaluated.</param>
        public void CreateDelayed(int portion = -1)
        {
            // A negative portion evaluates everything; zero evaluates nothing. For example, with 5
            // pending, CreateDelayed(2) leaves 3.
            int count = portion >= 0 ? portion : _postponed.Count;
            for (int i = 0; i < count && _postponed.Count > 0; i++)
            {
                // Always takes the current first pending key, because each evaluation removes it
                // from _postponed.
                CreateDelayedEntry(_postponed.First().Key);
            }
        }

        /// <summary>
        /// Derives the underlying key-value from the deferred function.
        /// </summary>
        /// <param name="key">Key corresponding to the delayed value.</param>
        /// <returns>Value that the key was mapped to.</returns>
        TValue CreateDelayedEntry(TKey key)
        {
            // If the factory throws, the key stays postponed and nothing is added to the
            // dictionary.
            var value = _postponed[key](key);
            // Throws if the key was also added directly via Add or the setter, since Add rejects
            // duplicates.
            _dictionary.Add(key, value);
            _postponed.Remove(key);
            return value;
        }

        /// <summary>
        /// Determines whether this PostponedDictionary contains any postponed values (i.e. values not evaluated yet).
        /// </summary>
        public bool HasPostponedValues
        {
            get
            {
                return this._postponed.Count > 0;
            }
        }

        /// <summary>
        /// Adds a key-value entry to the dictionary.
        /// </summary>
        /// <param name="key">The object to use as the key of the element to add.</param>
        /// <param name="value">The object to use as the value of the element to add.</param>
        public void Add(TKey key, TValue value)
        {
            this._dictionary.Add(key, value);
        }

        /// <summary>
        /// Determines whether the dictionary contains an entry with the specified key (without triggering a postponed value).
        /// </summary>
        /// <param name="key">The key value of <see cref="KeyValuePair{TKey, TValue}"/>.</param>
        /// <returns>true if the dictionary contains an element with the key; otherwise, false.</returns>
        public bool ContainsKey(TKey key)
        {
            if (_dictionary.ContainsKey(key))
            {
                return true;
            }

            return _postponed.ContainsKey(key);
        }

        /// <summary>
        /// Gets the keys of all entries in the dictionary (without triggering a postponed value).
        /// </summary>
        public ICollection<TKey> Keys
        {
            get
            {
                return _dictionary.Keys.Concat(_postponed.Keys).ToList();
            }
        }

        /// <summary>
        /// Removes the entry with the given key from the dictionary.
        /// </summary>
        /// <param name="key">The key value of the key value pair to be removed from the collection.</param>
        /// <returns>true if the key value pair is successfully removed; otherwise, false.</returns>
        public bool Remove(TKey key)
        {
            // The dictionary is checked first; if the key is found there, the postponed entry is
            // not touched.
            return this._dictionary.Remove(key) || _postponed.Remove(key);
        }

        /// <summary>
        /// Gets the value of the entry with the given key from the dictionary. Triggers any postponed values if the key is involved.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value of the entry.</param>
        /// <returns>true if an entry is found with the given key; otherwise, false.</returns>
        public bool TryGetValue(TKey key, out TValue value)
        {
            if (!_dictionary.ContainsKey(key) && _postponed.ContainsKey(key))
            {
                CreateDelayedEntry(key);
            }

            return this._dictionary.TryGetValue(key, out value);
        }

        /// <summary>
        /// Gets the values of all entries in the dictionary (triggers all postponed actions).
        /// </summary>
        public ICollection<TValue> Values
        {
            get
            {
                CreateDelayed(-1);
                // Returns the live value collection, which later additions also change.
                return this._dictionary.Values;
            }
        }

        /// <summary>
        /// Triggers any postponed values for the given <paramref name="key"/> and returns its value.
        /// </summary>
        /// <param name="key">
        ///     The key associated with the value to be returned.
        /// </param>
        /// <returns>
        ///     The value associated with the given <paramref name="key"/>.
        /// </returns>
        public TValue this[TKey key]
        {
            get
            {
                // A key that is missing from both dictionaries throws KeyNotFoundException from
                // the _postponed lookup.
                if (!_dictionary.ContainsKey(key))
                {
                    return CreateDelayedEntry(key);
                }

                return _dictionary[key];
            }

            set
            {
                // The setter replaces a postponed entry for the same key, so that key is not
                // evaluated later.
                _postponed.Remove(key);
                this._dictionary[key] = value;
            }
        }

        /// <summary>
        /// Adds the specified key and value to the underlying dictionary.
        /// </summary>
        /// <param name="item">The key value pair to add.</param>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            this._dictionary.Add(item.Key, item.Value);
        }

        /// <summary>
        /// Removes all keys and values from the dictionary.
        /// </summary>
        public void Clear()
        {
            this._dictionary.Clear();
            this._postponed.Clear();
        }

        /// <summary>
        /// Determines whether the dictionary contains a specific <paramref name="item"/> (evaluates the postponed value of the key if necessary).
        /// </summary>
        /// <param name="item">
        /// The object to check for.
        /// </param>
        /// <returns>
        /// true if an item with the same key and value exists in the underlying dictionary or the postponed value of the key equals the value of
        /// <paramref name="item"/>; otherwise, false.
        /// </returns>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            if (_dictionary.ContainsKey(item.Key))
            {
                var dictValue = this._dictionary[item.Key];
                // A null stored value is compared without dereferencing it.
                return EqualityComparer<TValue>.Default.Equals(dictValue, item.Value);
            }

            if (_postponed.ContainsKey(item.Key))
            {
                return EqualityComparer<TValue>.Default.Equals(CreateDelayedEntry(item.Key), item.Value);
            }

            return false;
        }

        /// <summary>
        /// Copies all of the key value pairs (triggers all postponed values) in the dictionary to an array.
        /// </summary>
        /// <param name="array">The array to copy values to.</param>
        /// <param name="startFromIndex">The index in the array at which the first pair is written.</param>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int startFromIndex)
        {
            var offset = 0;
            // Count includes pending keys. Evaluating them moves them into _dictionary, but the
            // loop bound is fixed here.
            var end = Count;

            foreach (var entry in _dictionary)
            {
                array[startFromIndex + offset] = entry;
                offset++;
            }

            var delayed = _postponed.ToList();
            var dictCount = _dictionary.Count;
            // Offsets continue past the evaluated entries, and pending ones map into the snapshot
            // by offset - dictCount. For example, with 2 evaluated and 3 pending, offset 3 reads
            // delayed[1].
            for (; offset < end && _postponed.Count > 0; ++offset)
            {
                TKey key = delayed[offset - dictCount].Key;
                TValue value = CreateDelayedEntry(key);
                array[startFromIndex + offset] = new KeyValuePair<TKey, TValue>(key, value);
            }
        }

        /// <summary>
        /// Gets the number of key-value pairs contained in the dictionary including postponed values.
        /// Use <see cref="HasPostponedValues"/> to determine whether the value is correct.
        /// </summary>
        public int Count
        {
            get
            {
                return this._dictionary.Count + _postponed.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the PostponedDictionary is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the entry with the specified key (without triggering any postponed values).
        /// </summary>
        /// <param name="item">The object to remove.</param>
        /// <returns>true if item was successfully removed from the underlying dictionary or its wrapping dictionary of postponed values; otherwise,
        /// false.</returns>
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            if (_dictionary.ContainsKey(item.Key))
            {
                return _dictionary.Remove(item.Key);
            }

            return _postponed.ContainsKey(item.Key) && _postponed.Remove(item.Key);
        }

        private IEnumerator<KeyValuePair<TKey, TValue>> CommonEnumerator()
        {
            foreach (KeyValuePair<TKey, TValue> entry in this._dictionary)
            {
                yield return entry;
            }

            // Snapshot first, because CreateDelayedEntry removes from _postponed while iterating.
            var delayed = _postponed.ToList();
            foreach (var entry in delayed)
            {
                // Evaluation is lazy per item, so stopping enumeration early leaves the remaining
                // keys postponed.
                TValue value = CreateDelayedEntry(entry.Key);
                    yield return new KeyValuePair<TKey, TValue>(entry.Key, value);
            }
        }

        /// <summary>
        /// Allows iteration to over all the entries in the dictionary (triggers all postponed values).
        /// </summary>
        /// <returns>Entry-value pairs of the dictionary.</returns>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return CommonEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return CommonEnumerator();
        }   
    }
}
