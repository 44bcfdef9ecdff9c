/*
 * Identifies an object inside a group by designator and occurrence index, where index 0 means the
 * first match; GetDocumentObjectOfDesignator resolves it. The struct also serves as an equality
 * comparer for IObjectId. A null on either side never matches, and a null id hashes to 0.
 */
using System.Collections.Generic;

namespace Dordanor.Io.NeutralFile {
    public struct ObjectId : IObjectId, IEqualityComparer<IObjectId>
    {
        private readonly int _index;

        private readonly string _label;

        public ObjectId(string label) : this(label, 0) {}

        public ObjectId(string label, int index)
        {
            _label = label;
            _index = index;
        }

        public int Index => _index;

        public static ObjectId Empty => new ObjectId(string.Empty);

        public bool IsEmpty => _label.Length == 0;

        public string Label => _label;

        /// <summary>
        /// Equality is decided by the identifiers' own Equals.
        /// </summary>
        public bool Equals(IObjectId x, IObjectId y) {
            return x != null && y != null && x.Equals(y);
        }

        public int GetHashCode(IObjectId id) {
            return id?.GetHashCode() ?? 0;
        }
        
        public override string ToString() {
            return $"<ID:{_label}/{_index}>";
        }
    }
}
