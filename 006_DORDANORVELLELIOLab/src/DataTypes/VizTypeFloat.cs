/*
 * Float visualization types. The single series caches its minimum and maximum as doubles:
 * ConvertValues refreshes both after the base conversion, and the MinValue and MaxValue getters
 * fill them lazily if no value is stored yet. AddValue accepts float, double, null or any value
 * that Convert can turn into a float using en-US formatting. The array type builds its elements as
 * VizTypeFloat children whose id is the element's index.
 */
using System;
using System.Globalization;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeFloat : VizTypeSingleNumeric<float>
    {
        /// <summary>
        /// A null cache means not yet computed; within this class, only ConvertValues and the two
        /// getters assign these fields.
        /// </summary>
        private double? _min;
        private double? _max;
        protected override bool ConvertValues()
        {
            // The base conversion runs first, so the minimum and maximum are computed from the
            // converted values.
            bool res = base.ConvertValues();
            _min = MinMaxValue<float>.GetMin(this, null);
            _max = MinMaxValue<float>.GetMax(this, null);
            return res;

        }
        internal VizTypeFloat(string id, VizTypeFloatA parent, float value)
            : base(id, parent, value)
        {
        }

        public VizTypeFloat()
        {
        }

        public VizTypeFloat(float[] initialValues)
            : base(initialValues)
        {
        }

        public override bool IsValidValue(object value)
        {
            // Only a boxed float qualifies; a boxed double returns false even when its value would
            // fit in a float.
            return value is float && !float.IsNaN(Convert.ToSingle(value));
        }

        public override double MinValue
        {
            get
            {
                if (!_min.HasValue)
                {
                    _min = MinMaxValue<float>.GetMin(this, null);
                }
                return _min.Value;
            }
        }

        public override double MaxValue
        {
            get
            {
                if (!_max.HasValue)
                {
                    _max = MinMaxValue<float>.GetMax(this, null);
                }
                return _max.Value;
            }
        }

        public override void AddValue(object val)
        {
            if (val != null)
            {
                if(val is float)
                {
                    OrigValue.Add((float)val);
                }
                else if (val is double)
                {
                    // A boxed double cannot be unboxed straight to float; that throws
                    // InvalidCastException, so it is unboxed as double and then narrowed. The
                    // narrowing can lose precision, for example double 0.1 becomes the nearest
                    // float.
                    OrigValue.Add((float)(double)val);
                }
                else
                {
                    // Strings and other convertible types go through Convert with en-US
                    // formatting, so "2.5" becomes 2.5f.
                    OrigValue.Add(Convert.ToSingle(val, CultureInfo.GetCultureInfo("en-us")));
                }
                
            }                
            else
            {
                // A null input is stored as NaN so that later values keep their positions.
                OrigValue.Add(float.NaN);
            }                
        }
    }

    public class VizTypeFloatA : VizTypeArray<float>
    {
        protected override VizTypeSingleNumeric<float> CreateElement(int i, float value)
        {
            return new VizTypeFloat(i.ToString(), this, value);
        }

      

        /// <summary>
        /// Adds a value to the VizType.
        /// </summary>
        public override void AddValue(object singValue)
        {
            
            AddValue(Convert.ToSingle(singValue, CultureInfo.GetCultureInfo("en-us")));
        }

        
    }
}
