/*
 * Orders and equates numeric values within a fixed absolute tolerance. Values closer than Accuracy
 * count as equal in both Compare and Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dordanor.Io.NeutralFile.Comparer {
    public class NumericValueComparer : IComparer, IComparer<NumericValue>, IEqualityComparer<NumericValue> {
        #region Properties

        protected double Accuracy;

        public NumericValueComparer(double accuracy = 0.0) {
            // The sign is dropped, so -0.01 and 0.01 give the same tolerance, and the default of 0
            // demands exact equality.
            this.Accuracy = Math.Abs(accuracy);
        }

        #endregion

        #region IComparer Members

        public int Compare(object x, object y) {
            return Compare(x as NumericValue, y as NumericValue);
        }

        #endregion

        #region IComparer<NumericValue> Members

        public int Compare(NumericValue x, NumericValue y) {
            if (x == null || y == null) {
                // Compare rejects null values outright, unlike Equals, which treats two nulls as
                // equal.
                throw new ArgumentNullException();
            }

            // Example with accuracy 0.1: 1.0 vs 1.05 returns 0, 1.0 vs 1.5 returns -1, and 1.5 vs
            // 1.0 returns 1.
            if (x.Value < y.Value && (x.Value.HasValue && y.Value.HasValue)) {
                if ((y.Value - x.Value) <= Accuracy) {
                    return 0;
                } else {
                    return -1;
                }
            } else {
                if ((x.Value - y.Value) <= Accuracy) {
                    return 0;
                } else {
                    return 1;
                }
            }
        }

        #endregion

        #region IEqualityComparer<NumericValue> Members

        public bool Equals(NumericValue x, NumericValue y) {
            bool result = Object.Equals(x, y);

            if (x == null || y == null) {
                return result;
            }

            // A missing Value against a present one is unequal, and two missing Values are equal.
            if (x.Value == null || y.Value == null) {
                if (x.Value == null && y.Value == null) {
                    return true;
                } else if (x.Value == null != (y.Value == null)) {
                    return false;
                }
            }
            // Both Values are present by this point, so the cast cannot fail, and the absolute
            // difference is tested against Accuracy.
            return (Math.Abs((double)(x.Value - y.Value)) <= this.Accuracy);
        }

        #endregion

        #region IEqualityComparer<NumericValue> Members

        public int GetHashCode(NumericValue obj) {
            return (obj?.Value != null) ? obj.Value.GetHashCode() : 0;
        }

        #endregion
    }
}
