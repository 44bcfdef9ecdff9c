using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dordanor.Io.NeutralFile.Comparer {
    public class DocumentObjectComparer : IEqualityComparer, IEqualityComparer<IDocumentObject> {
        #region member

        #region protected

        protected Dictionary<Type, IEqualityComparer> ComparerRepository;

        #endregion

        #endregion

        #region Constructors

        public DocumentObjectComparer() {
            this.ComparerRepository = new Dictionary<Type, IEqualityComparer>();
        }

        #endregion

        #region IEqualityComparer<IDocumentObject> Member

        /// <summary>
        /// Diese Methode überschreibt <see cref="IEqualityComparer.GetHashCode(object)"/>
        /// </summary>
        public int GetHashCode(object o) {
            return this.GetHashCode(o as IDocumentObject);
        }

        /// <summary>
        /// Diese Methode überschreibt <see cref="IEqualityComparer.Equals(object, object)"/>
        /// </summary>
        public bool Equals(object x, object y) {
            return this.Equals(x as IDocumentObject, y as IDocumentObject);
        }

        #endregion

        #region public members

        /// <summary>
        /// Matching is exact and case-sensitive, unlike AreDesignatorsEqual.
        /// </summary>
        public string[] IgnoreDesignators { get; set; }

        /// <summary>
        /// Fügt einen Vergleicher in die Repository ein, die für Vergleiche von 
        /// <see cref="targetType"/> Objekten verwendet wird
        /// </summary>
        /// <param name="targetType">mit der Typ</param>
        /// <param name="comparer">Vergleicher</param>
        public void AddComparer(Type targetType, IEqualityComparer comparer) {
            // Only one comparer per exact runtime type is allowed. Base or interface types never
            // match, because lookup uses GetType().
            if (ComparerRepository.ContainsKey(targetType)) {
                throw new ArgumentException("comparer with specified type '" + targetType.Name + "' is already in collection.");
            }

            this.ComparerRepository.Add(targetType, comparer);
        }

        /// <summary>
        /// Vergleicht zwei IDocumentObject's 
        /// </summary>
        /// <param name="x">zu vergleichendes IDocumentObject</param>
        /// <param name="y">zu vergleichendes IDocumentObject</param>
        /// <returns>True if the given IDocumentObject's are equal</returns>
        public bool Equals(IDocumentObject x, IDocumentObject y) {
            if (x == null || y == null) {
                return (x == null && y == null);
            }

            //Objekte, welche ignoriert werden sollen, werden immer als gleich bewertet
            if (this.IgnoreDesignators != null) {
                // An ignored designator on either side makes the pair equal, even when the types
                // differ.
                if (this.IgnoreDesignators.Contains(x.Designator) || this.IgnoreDesignators.Contains(y.Designator)) {
                    return true;
                }
            }

            var typeOfObject = x.GetType();
            if (typeOfObject != y.GetType()) {
                return false;
            }

            IEqualityComparer comparer = null;
            if (this.ComparerRepository.ContainsKey(typeOfObject)) {
                comparer = this.ComparerRepository[typeOfObject];
            }

            // With no registered comparer, the object's own Equals decides, with no numeric
            // tolerance.
            return (comparer != null) ? comparer.Equals(x, y) : x.Equals(y);
        }

        /// <summary>
        /// Diese Methode überschreibt <see cref="IEqualityComparer{IDocumentObject}.GetHashCode(IDocumentObject)"/>
        /// </summary>
        public int GetHashCode(IDocumentObject obj) {
            return obj?.GetHashCode() ?? 0;
        }

        #endregion

        #region static members

        public static bool AreDesignatorsEqual(IDocumentObject x, IDocumentObject y) {
            if (x == null || y == null) {
                return (x == null && y == null);
            }

            // Designators are compared case-insensitively through ToUpper with the current
            // culture. A null designator throws here.
            return string.Equals(x.Designator.ToUpper(), y.Designator.ToUpper(), StringComparison.Ordinal);
        }

        #endregion
    }
}
