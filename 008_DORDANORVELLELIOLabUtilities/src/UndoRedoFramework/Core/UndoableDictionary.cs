using System;
using System.Collections.Generic;
using System.Linq;
using DORDANOR.VELLELIO.Lab.Utilities.UndoRedoFramework.Core.ObjectModel;

namespace DORDANOR.VELLELIO.Lab.Utilities.UndoRedoFramework.Core
{
    /// <summary>
    /// IUndoableAction implementation for dictionaries used to map Undoable actions to their 
    /// previous values
    /// </summary>
    public class UndoableDictionary : Dictionary<IUndoableAction, object>, IUndoableDictionary
    {
        public string Name
        {
            get;
            set;
        }

		/// <summary>
		/// Undoes entries in reverse enumeration order. Each action's current value is recorded
		/// first and returned as redo data. Null or non-dictionary data gives an empty result.
		/// </summary>
		public object Undo(object data)
        {
            var previous = data as UndoableDictionary;

            var newData = new UndoableDictionary();

            if (previous != null)
            {
                foreach (var kv in previous.Reverse())
                {
                    newData.Add(kv.Key, kv.Key.CurrentValue);
                    kv.Key.Undo(kv.Value);
                }
            }

            return newData;
        }

		/// <summary>
		/// Mirrors Undo: each action is redone with the data recorded when it was undone, and its
		/// current value is captured for the next undo.
		/// </summary>
		public object Redo(object data)
        {
            var next = data as UndoableDictionary;

            var newData = new UndoableDictionary();

            if (next != null)
            {
                foreach (var kv in next.Reverse())
                {
                    newData.Add(kv.Key, kv.Key.CurrentValue);
                    kv.Key.Redo(kv.Value);
                }
            }

            return newData;
        }

        public object CurrentValue
        {
            get
            {
                return this;
            }
        }
    }
}
