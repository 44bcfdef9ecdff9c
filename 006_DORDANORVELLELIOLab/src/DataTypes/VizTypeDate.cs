/*
 * Stores date values, taking DateTime objects directly and parsing strings with DateTime.TryParse
 * under the current culture.
 */
using System;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Visualization Type for date values.
    /// </summary>
    public class VizTypeDate : VizTypeSingle<DateTime>
    {
        public override void AddValue(object val)
        {
            if (val is DateTime)
            {
                OrigValue.Add((DateTime)val);
            }
            else if (val is string)
            {
                DateTime dt;
                // A string that fails to parse is skipped silently, so the value list can end up
                // shorter than the number of calls.
                if (DateTime.TryParse(val as string, out dt))
                {
                    OrigValue.Add(dt);
                }
            }
            else
            {
                throw new InvalidCastException();
            }
        }
    }
}
