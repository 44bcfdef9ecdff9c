/*
 * Equates two properties by case-insensitive designator and by value. Numeric pairs go to an
 * optional numeric comparer, and all other values fall back to their own Equals.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dordanor.Io.NeutralFile.Comparer {
    public class PropertyComparer : IEqualityComparer, IEqualityComparer<Property> {
        #region private members

        /// <summary>
        /// May be null, in which case numeric values are also compared with object.Equals.
        /// </summary>
        readonly IEqualityComparer<NumericValue> _valueComparer;
        #endregion

        #region Constructor

        public PropertyComparer(IEqualityComparer<NumericValue> valueComparer) {
            _valueComparer = valueComparer;
        }

        #endregion

        #region IEqualityComparer<INdfProperty> Members

        public bool Equals(Property x, Property y) {
            // Two properties are compared below by designator and value (with tolerance when both
            // values are numeric); a null on one side only is unequal.
            var result = ReferenceEquals(x, y) || (x != null && y != null);

            if (x == null || y == null) {
                return result;
            }

            // The designator check runs before the value check, and both must hold.
            if (result) {
                result &= DocumentObjectComparer.AreDesignatorsEqual(x, y);
                // Example with a comparer of accuracy 0.01: numeric values 2.000 and 2.004 match,
                // while a numeric value against a text value goes to object.Equals.
                result &= (_valueComparer != null && x.Value is NumericValue && y.Value is NumericValue) ? _valueComparer.Equals(x.Numeric, y.Numeric) : object.Equals(x.Value, y.Value);
            }

            return result;
        }

        public int GetHashCode(Property obj) {
            return obj?.GetHashCode() ?? 0;
        }

        #endregion

        #region IEqualityComparer Members

        public bool Equals(object x, object y) {
            return Equals(x as Property, y as Property);
        }

        public int GetHashCode(object obj) {
            return GetHashCode(obj as Property);
        }

        #endregion
    }
}
