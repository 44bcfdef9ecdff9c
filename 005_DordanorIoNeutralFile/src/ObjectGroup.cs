/*
 * A named node in the document tree that holds comments, properties, tables and nested groups in
 * file order. Level 0 is the root, level 1 groups are written as '[name]' and level 2 groups as
 * '(name)'. Add enforces that children sit deeper than their parent and that property and table
 * designators are unique per type. The query helpers filter Content by type and designator, the
 * enumerator walks all groups depth-first, and Format turns the subtree back into lines. Add does
 * not set Parent; the parser does.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;

namespace Dordanor.Io.NeutralFile
{
    public class ObjectGroup : DocumentObject, IObjectGroup, IEquatable<ObjectGroup>
    {
        /// <summary>
        /// Bracket pairs by level: indexes 0 and 1 for level 1, indexes 2 and 3 for level 2.
        /// </summary>
        private const string Delimitors = "[]()";

        private readonly List<IDocumentObject> _content = new List<IDocumentObject>();

        /// <summary>
        /// A null name fails in the base constructor, and an empty name is rejected here.
        /// </summary>
        public ObjectGroup(string designator, byte level, ObjectGroup parent = null) : base(designator)
        {
            if (String.IsNullOrEmpty(designator))
            {
                throw new ArgumentNullException(nameof(designator));
            }

            Level = level;
            Parent = parent;
        }

        public IObjectGroup Parent { get; set; }

        public IList<IDocumentObject> Content => _content;

        public byte Level { get; }

        /// <summary>
        /// Nested groups are searched first, depth-first, and this group's own matches come last.
        /// Nested groups that are themselves of type T appear in the result too.
        /// </summary>
        public IList<T> ListAllInstancesOfTypeRecursively<T>()
        {
            var result = new List<T>();
            foreach (var child in GetChildren())
            {
                result.AddRange(child.ListAllInstancesOfTypeRecursively<T>());
            }
            result.AddRange(Content.OfType<T>());
            return result;
        }

        public DocumentObject FirstOrNull(string designator)
        {
            // Matches any object type with exact case. An object whose runtime type is not a
            // DocumentObject comes back as null.
            return Content.FirstOrDefault(docObj => docObj.Designator == designator) as DocumentObject;
        }

        public IList<IObjectGroup> GetChildren()
        {
            return Content.OfType<IObjectGroup>().ToList();
        }

        public IList<IObjectGroup> GetChildrenNamed(string designator)
        {
            return Content.OfType<IObjectGroup>().Where(og => og.Designator == designator).ToList();
        }

        public IEnumerable<IObjectGroup> GetChildrenNameStartingWith(string designatorStartPart)
        {
            return Content.OfType<IObjectGroup>().Where(og => og.Designator.StartsWith(designatorStartPart));
        }

        public IList<IObjectGroup> GetChildrenNotNamed(string designator)
        {
            return Content.OfType<IObjectGroup>().Where(og => og.Designator != designator).ToList();
        }

        /// <summary>
        /// Returns the values of every property with this exact designator, in file order. The
        /// typed variants below drop values of other runtime types, so a property holding an
        /// InvalidValue is invisible to GetFirstNumericValue, which then throws.
        /// </summary>
        public IList<Value> GetValues(string designator)
        {
            return Content.OfType<Property>().Where(property => property.Designator == designator).Select(property => property.Value).ToList();
        }

        public IList<T> GetValuesOf<T>(string designator) where T:class {
            return GetValues(designator).OfType<T>().ToList();
        }

        public T GetFirstValueOf<T>(string designator) where T : class
        {
            // First throws InvalidOperationException when nothing matches; the OrNull variants
            // return null instead.
            return this.GetValuesOf<T>(designator).First();
        }

        public Value GetFirstValue(string designator)
        {
            return GetValues(designator).First();
        }

        public T GetFirstValueOrNullOf<T>(string designator) where T : class {
            return this.GetValuesOf<T>(designator).FirstOrDefault();
        }

        public Value GetFirstValueOrNull(string designator)
        {
            return GetValues(designator).FirstOrDefault();
        }

        public TextValue GetFirstTextValue(string designator)
        {
            return this.GetValuesOf<TextValue>(designator).First();
        }

        public TextValue GetFirstTextValueOrNull(string designator) {
            return this.GetValuesOf<TextValue>(designator).FirstOrDefault();
        }
        
        public NumericValue GetFirstNumericValue(string designator)
        {
            return this.GetValuesOf<NumericValue>(designator).First();
        }

        public NumericValue GetFirstNumericValueOrNull(string designator)
        {
            return this.GetValuesOf<NumericValue>(designator).FirstOrDefault();
        }

        public IList<ITable> Tables => this.Content.OfType<ITable>().ToList();

        public IDocumentObject GetFirstDocumentObjectOfDesignator(string designatorToSearch) {
            return GetDocumentObjectOfDesignator(new ObjectId(designatorToSearch));
        }
        
        /// <summary>
        /// Index picks the n-th object of any type that carries the label. No match throws
        /// ArgumentException, and an index past the last match throws from the list indexer.
        /// </summary>
        public IDocumentObject GetDocumentObjectOfDesignator(ObjectId objId) {
            var docObject = this._content.Where(el => el.Designator == objId.Label).ToList();
            if (docObject.Count == 0) {
                throw new ArgumentException("unknown object designator");
            }
            return docObject[objId.Index];
        }

        public ITable GetFirstTableOrNullStartingWith(string designatorPrefix)
        {
            // The prefix match ignores case, unlike the exact designator lookups.
            return Tables.FirstOrDefault(table => table.Designator.StartsWith(designatorPrefix,StringComparison.OrdinalIgnoreCase));
        }

        public ITable GetFirstTableStartingWith(string designatorPrefix)
        {
            return Tables.First(table => table.Designator.StartsWith(designatorPrefix, StringComparison.OrdinalIgnoreCase));
        }

        public Property this[string designator]
        {
            get
            {
                // The lookup is case-insensitive and returns only the first matching property, or
                // null.
                designator = designator.ToLowerInvariant();
                return _content.OfType<Property>().FirstOrDefault(el => el.Designator.ToLowerInvariant() == designator);
            }
        }

        public void Add(IDocumentObject documentObject)
        {
            if (documentObject == null)
            {
                return;
            }

            var isProperty = documentObject is Property;
            var isTable = documentObject is Table;

            // Nested groups must sit strictly deeper, so a level-1 group cannot hold another
            // level-1 group.
            if (documentObject is ObjectGroup && ((ObjectGroup)documentObject).Level <= Level)
            {
                throw new InvalidOperationException("Nested groups must have a level greater than its parent group.");
            }

            // Uniqueness applies only to properties and tables, and only against the same runtime
            // type. Comments and groups may repeat names.
            if (_content.Any(el => el.Designator == documentObject.Designator && el.GetType() == documentObject.GetType()) && (isProperty||isTable))
            {
                throw new InvalidOperationException(
                    $"Objects of type '{documentObject.GetType()}' must have an unique designator within its group.");
            }

            _content.Add(documentObject);
        }

        public void Remove(IDocumentObject documentObject)
        {
            // The designator scan is a quick exit. The removal itself uses Equals, so every equal
            // copy is removed, not just this instance.
            if (documentObject == null || 
                _content.All(el => el.Designator != documentObject.Designator))
            {
                return;
            }

            _content.RemoveAll(obj => obj.Equals(documentObject));
        }

        public static byte IsGroupHeader(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return 0;
            }

            // Returns the level encoded by a matching bracket pair, or 0. For example, "[A]" has
            // index 0 and gives level 1, and "(A)" has index 2 and gives level 2. The closing
            // character must be the one right after the opener in Delimitors.
            var index = Delimitors.IndexOf(text[0]);

            return (byte)(index != -1 && index < Delimitors.Length-1 && text[text.Length - 1] == Delimitors[index + 1] ? index / 2 + 1 : 0);
        }

        public static ObjectGroup Parse(string text)
        {
            byte level = IsGroupHeader(text);
            if (level > 0)
            {
                // Strips the two bracket characters. "[]" leaves an empty name, which the
                // constructor rejects.
                return new ObjectGroup(text.Substring(1, text.Length - 2), level);
            }
            else
            {
                return null;
            }
        }

        public IEnumerator<IObjectGroup> GetEnumerator()
        {
            // Pre-order: this group first, then the full subtree of each nested group in content
            // order.
            yield return this;

            var allChildEnumerators = Content
                .Select(child => new { child, objectGroup = child as IObjectGroup })
                .Where(o => o.objectGroup != null)
                .Select(o => o.objectGroup.GetEnumerator());

            foreach (var childEnumerator in allChildEnumerators)
                while (childEnumerator.MoveNext())
                    yield return childEnumerator.Current;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ObjectGroup);
        }

        public override int GetHashCode()
        {
            // XORs the hashes of all nested groups but not this one. Properties and other content
            // do not feed in, so a group without nested groups hashes to 0.
            int hashCode = 0;
            var thisGroupsEnumerator = GetEnumerator();
            while (thisGroupsEnumerator.MoveNext())
            {
                if (ReferenceEquals(thisGroupsEnumerator.Current, this))
                {
                    continue;
                }
                hashCode ^= thisGroupsEnumerator.Current.GetHashCode();
            }
            return hashCode;
        }

        public bool Equals(ObjectGroup other)
        {
            // Parent is ignored, and content is compared in order using each element's own Equals.
            return other != null && Designator == other.Designator && Level == other.Level && Content.SequenceEqual(other.Content);
        }

        public override string ToString()
        {
            if (Designator.Length == 0)
            {
                return "<GROUP>";
            }
            else
            {
                return $"<GROUP:{Designator}/{Level}>";
            }
        }
        
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string Format()
        {
            var result = string.Empty;
            // An empty group produces no text at all, not even its header.
            if (Content.Count > 0)
            {
                var stringBuilder = new StringBuilder();
                // The root at level 0 writes no header line.
                if (Level > 0)
                {
                    stringBuilder.AppendFormat("{0}{1}{2}", OpeningDelimitor, Designator, ClosingDelimitor).AppendLine();
                }
                stringBuilder.Append(Content[0].Format());
                // Elements are joined by line breaks with none at the end, e.g. "[A]" followed by
                // "X = 1" on the next line.
                for (int index = 1; index < Content.Count; index++)
                {
                    stringBuilder.AppendLine().Append(Content[index].Format());
                }
                result = stringBuilder.ToString();
            }
            return result;
        }

        /// <summary>
        /// These delimiters are valid only for Level 1 or 2, and Format reads them only when Level
        /// is above 0.
        /// </summary>
        private char OpeningDelimitor => Delimitors[(Level - 1) * 2];

        private char ClosingDelimitor => Delimitors[((Level - 1) * 2) + 1];
    }
}
