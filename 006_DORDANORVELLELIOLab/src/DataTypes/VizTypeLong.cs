/*
 * Stores one 32-bit integer series. Int32.MinValue marks a null input and a NaN double is stored
 * as zero.
 */
using System;
using System.Globalization;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeLong : VizTypeSingleNumeric<Int32>
    {
        internal VizTypeLong(string id, VizTypeLongA parent, int value)
            : base(id, parent, value)
        {
        }

        public VizTypeLong()
        {
        }

        public override bool IsValidValue(object value)
        {
            // Int32.MinValue is refused here because AddValue uses it for a null input.
            return value is Int32 && !(Convert.ToInt32(value) == Int32.MinValue);
        }

        public override void AddValue(object val)
        {
            if (val != null)
            {
                int t;
                if (val is double && double.IsNaN((double)val))
                {
                    t = 0;
                }
                else
                {
                    // The en-US culture fixes how strings parse. Convert throws OverflowException
                    // for values outside Int32, and rounds doubles half to even.
                    t = Convert.ToInt32(val, CultureInfo.GetCultureInfo("en-us"));
                }
                this.OrigValue.Add(t);
            }
            else
            {
                this.OrigValue.Add(Int32.MinValue);
            }
        }
    }
}
