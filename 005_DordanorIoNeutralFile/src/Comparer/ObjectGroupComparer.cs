using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Dordanor.Io.NeutralFile.Comparer {
    public class ObjectGroupComparer : IEqualityComparer, IEqualityComparer<IObjectGroup> {
        #region member

        #region private

        /// <summary>
        /// Liste zur Speicherung alle erstellten ComparisonResult's
        /// </summary>
        protected readonly List<ComparisonResult> ComparisonResults;

        protected IEqualityComparer<IDocumentObject> Comparer;
        /// <summary>
        /// While set, leaf comparisons inside candidate subgroups are not recorded, so trying
        /// several candidates does not log a mismatch for every candidate that fails.
        /// </summary>
        private bool IsMultipleSubGroupComparison { get; set; }

        #endregion

        #endregion

        #region Constructor

        public ObjectGroupComparer(IEqualityComparer<IDocumentObject> comparer) {
            this.Comparer = comparer;
            this.ComparisonResults = new List<ComparisonResult>();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Vergleicht zwei IObjectGroup's
        /// </summary>
        /// <param name="x">zu vergleichende IObjectGroup</param>
        /// <param name="y">zu vergleichende IObjectGroup</param>
        /// <returns>True if the given IObjectGroup's are equal</returns>
        public bool Equals(IObjectGroup x, IObjectGroup y) {
            if (x == null || y == null) {
                return (x == null && y == null);
            }

            if (!DocumentObjectComparer.AreDesignatorsEqual(x, y)) {
                // A designator mismatch stops the comparison at once; children are not visited and
                // only this one result is logged.
                this.ComparisonResults.Add(new ComparisonResult(x, y, false, ComparisonErrorClass.ValuesAreNotEqual));
                return false;
            }

            bool result = true;

            foreach (var sourceObject in x.Content) {

                //comments NICHT beachten
                if (sourceObject is Comment) {
                    continue;
                }

                // Lookup is by designator and takes the first match, so duplicate leaf designators
                // in y are all compared against the first one.
                var targetObject = y.FirstOrNull(sourceObject.Designator);

                //Wenn das Zielobjekt null ist, ist das Quellobjekt nicht im Zielobjekt enthalten
                if (targetObject == null) {
                    this.ComparisonResults.Add(new ComparisonResult(sourceObject, null, false, ComparisonErrorClass.ObjectIsMissingInComparisonObject));
                    result = false;
                    continue;
                }

                //Wenn das Quell- und Zielobjekt keine IObjectGroup's sind
                if (!(sourceObject is IObjectGroup)) {
                    //vergleiche durch den hinterlegten Vergleicher die Objekte
                    var objResult = this.Comparer.Equals(sourceObject, targetObject);
                    if (!this.IsMultipleSubGroupComparison) {
                        var comparisonErrorClass = objResult ? ComparisonErrorClass.ValuesAreEqual : ComparisonErrorClass.ValuesAreNotEqual;
                        ComparisonResults.Add(new ComparisonResult(sourceObject, targetObject, objResult, comparisonErrorClass));
                    }

                    result &= objResult;
                } else {
                    //ansonsten sind die Objekte IObjectGroup's

                    //Suche nach enthaltenen IObjectGroup Objekten im Zielobjekt mit dem selben Designator
                    var targetIObjectGroups = y.GetChildrenNamed(sourceObject.Designator);
                    // With several same-named groups in y, the source group counts as equal if it
                    // matches any one of them, tried in order until the first success.
                    if (targetIObjectGroups.Count > 1) {
                        //handle multiple subgroup comparison
                        this.IsMultipleSubGroupComparison = true;
                        var anySuccess = false;
                        var i = 0;
                        do {
                            // Each attempt recurses through this same Equals, so group-level
                            // missing or mismatch results from failed candidates are still added
                            // to the list.
                            anySuccess = this.Equals((sourceObject as IObjectGroup), targetIObjectGroups[i++]);
                        } while (i < targetIObjectGroups.Count && !anySuccess);
                        result &= anySuccess;
                        if (!anySuccess) {
                            this.ComparisonResults.Add(new ComparisonResult(sourceObject, targetObject, false, ComparisonErrorClass.ValuesAreNotEqual));
                        }
                        // The flag is reset without saving the previous value, so a nested
                        // multi-candidate search ends suppression for the outer one.
                        this.IsMultipleSubGroupComparison = false;
                    } else {
                        //vergleiche alle vorhandenen Rekursiv
                        result &= this.Equals(sourceObject as IObjectGroup, targetObject as IObjectGroup);
                    }
                }
            }

            //Suche nach Designator von Objekten, die im Zielobjekt vorhanden, aber im Quellobjekt nicht vorhanden sind
            foreach (var targetObject in y.Content) {

                //comments NICHT beachten
                if (targetObject is Comment) {
                    continue;
                }

                // Only presence is checked in this direction; values were already compared in the
                // first loop.
                if (x.FirstOrNull(targetObject.Designator) == null) {
                    this.ComparisonResults.Add(new ComparisonResult(targetObject, null, false, ComparisonErrorClass.ObjectIsMissingInReference));
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Diese Methode überschreibt <see cref="IEqualityComparer.GetHashCode(object)"/>
        /// </summary>
        public int GetHashCode(IObjectGroup obj) {
            return obj?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Gibt <see cref="ComparisonResult"/> Objekte als ReadOnlyCollection zurück.
        /// </summary>
        public ReadOnlyCollection<ComparisonResult> ComparisonResult {
            get {
                // Results accumulate across every call on this instance; a new comparer is needed
                // for each fresh comparison.
                return new ReadOnlyCollection<ComparisonResult>(this.ComparisonResults);
            }
        }

        #endregion

        #region IEqualityComparer<IObjectGroup> Member

        public bool Equals(object x, object y) {
            return this.Equals(x as IObjectGroup, y as IObjectGroup);
        }

        public int GetHashCode(object obj) {
            return this.GetHashCode(obj as IObjectGroup);
        }

        #endregion

    }
}
