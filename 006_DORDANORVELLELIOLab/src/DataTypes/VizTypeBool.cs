/*
 * Appends one boolean value converted from a bool, double, float, int or string. A nonzero number
 * becomes true, and any other input type throws InvalidCastException.
 */
using System;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeBool : VizTypeSingle<bool>
    {
        public override void AddValue(object val)
        {
            if (val is bool)
            {
                OrigValue.Add((bool)val);
            }
            else if (val is double)
            {
                OrigValue.Add((double)val != 0);
            }
            else if (val is float)
            {
                OrigValue.Add((float)val != 0);
            }
            else if (val is int)
            {
                OrigValue.Add((int)val != 0);
            }
            else if (val is string)
            {
                bool boolVal;
                // Only text that bool.TryParse accepts as true gives true; "yes" or unparseable
                // text gives false.
                OrigValue.Add(bool.TryParse((string)val, out boolVal) && boolVal);
            }
            else
                throw new InvalidCastException();
        }
    }
}
