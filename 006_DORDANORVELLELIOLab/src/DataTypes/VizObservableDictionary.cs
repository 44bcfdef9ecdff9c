/*
 * Keeps every entry in two stores. _items holds the order and the positions reported in events,
 * and _dictionary holds the lookups and the key comparer. Each mutating method updates both stores
 * before raising CollectionChanged. Reads by key go to _dictionary, while position searches scan
 * _items linearly with the same comparer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
	/// <summary>
	/// Dictionary that keeps its entries in insertion order, allows inserting at a position and
	/// raises CollectionChanged with <see cref="KeyValuePair{TKey,TValue}"/> items.
	/// </summary>
	public class VizObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged
	{
		private readonly List<KeyValuePair<TKey, TValue>> _items = new List<KeyValuePair<TKey, TValue>>();
		private readonly Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		public int Count => _items.Count;

		public bool IsReadOnly => false;

		/// <summary>
		/// Keys and Values build new lists on every call, so they are insertion-ordered snapshots.
		/// Changing them leaves the dictionary unchanged.
		/// </summary>
		public ICollection<TKey> Keys => _items.Select(item => item.Key).ToList();

		public ICollection<TValue> Values => _items.Select(item => item.Value).ToList();

		public TValue this[TKey key]
		{
			// A missing key throws KeyNotFoundException here, whereas the setter adds it instead.
			get => _dictionary[key];
			set
			{
				// An existing key keeps its position and is reported as Replace at that index. A
				// new key is appended at the end through Add.
				int index = IndexOfKey(key);
				if (index < 0)
				{
					Add(key, value);
					return;
				}
				var oldItem = _items[index];
				var newItem = new KeyValuePair<TKey, TValue>(key, value);
				_items[index] = newItem;
				_dictionary[key] = value;
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, newItem, oldItem, index));
			}
		}

		public void Add(TKey key, TValue value) => Insert(_items.Count, key, value);

		public void Insert(int index, TKey key, TValue value)
		{
			// The dictionary add runs first, so a duplicate key throws ArgumentException before
			// _items or any event is touched.
			_dictionary.Add(key, value);
			var item = new KeyValuePair<TKey, TValue>(key, value);
			_items.Insert(index, item);
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
		}

		public int IndexOfKey(TKey key)
		{
			// Using the dictionary's comparer makes this scan agree with ContainsKey, for example
			// under a case-insensitive comparer. It returns -1 when the key is absent.
			var comparer = _dictionary.Comparer;
			return _items.FindIndex(item => comparer.Equals(item.Key, key));
		}

		public bool Remove(TKey key)
		{
			int index = IndexOfKey(key);
			if (index < 0)
				return false;
			var item = _items[index];
			_items.RemoveAt(index);
			_dictionary.Remove(key);
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
			return true;
		}

		public void Clear()
		{
			_items.Clear();
			_dictionary.Clear();
			// Clear sends a single Reset event that does not carry the removed items.
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		public bool ContainsKey(TKey key) => _dictionary.ContainsKey(key);

		public bool TryGetValue(TKey key, out TValue value) => _dictionary.TryGetValue(key, out value);

		public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

		/// <summary>
		/// Matches on both key and value, with the value compared by default equality. Remove(pair)
		/// therefore leaves an entry whose value differs.
		/// </summary>
		public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)_dictionary).Contains(item);

		public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);

		public bool Remove(KeyValuePair<TKey, TValue> item) => Contains(item) && Remove(item.Key);

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e) => CollectionChanged?.Invoke(this, e);
	}
}
