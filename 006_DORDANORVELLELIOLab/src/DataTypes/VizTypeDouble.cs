/*
 * Double visualization types: a single numeric series whose values are converted using en-US
 * formatting, and an array type whose elements are created as VizTypeDouble children.
 */
using System;
using System.Globalization;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class  VizTypeDouble : VizTypeSingleNumeric<double>
    {
        internal VizTypeDouble(string id, VizTypeDoubleA parent, double value)
            : base(id, parent, value)
        {
        }

        public VizTypeDouble()
        {
        }

        public override bool IsValidValue(object value)
        {
            // Only a boxed double qualifies; a boxed float or int returns false even when it is
            // finite.
            return value is double && !double.IsNaN(Convert.ToDouble(value));
        }

        public override void AddValue(object val)
        {
            // A null input is stored as NaN so that value positions stay aligned. Strings are
            // parsed with a dot as the decimal separator whatever the machine culture is, so "1.5"
            // becomes 1.5.
            OrigValue.Add((val != null) ? Convert.ToDouble(val, CultureInfo.GetCultureInfo("en-us")) : double.NaN);
        }
    }

    public class VizTypeDoubleA : VizTypeArray<double>
    {
        protected override VizTypeSingleNumeric<double> CreateElement(int i, double value)
        {
            // Each element's id is its index as a string, for example "0" or "1".
            return new VizTypeDouble(i.ToString(), this, value);
        }

        

        /// <summary>
        /// Adds a value to the VizType.
        /// </summary>
        public override void AddValue(object singValue)
        {
            
            AddValue(Convert.ToDouble(singValue, CultureInfo.GetCultureInfo("en-us")));
        }
    }
}
