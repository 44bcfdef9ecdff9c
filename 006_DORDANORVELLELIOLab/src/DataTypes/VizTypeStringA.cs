/*
 * String array whose elements are numeric single series of string, each keyed by its index as
 * text, "0", "1" and so on. Elements reject AddValue, so they get their value only at
 * construction.
 */
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    using System;

    public class VizTypeStringA : VizTypeArray<string>
    {
        private class VizTypeSingleNumericString : VizTypeSingleNumeric<string>
        {
            public VizTypeSingleNumericString(string p, VizTypeStringA vizTypeStringA, string value) : base(p, vizTypeStringA, value)
            {
            }

            public override void AddValue(object val)
            {
                throw new NotSupportedException();
            }
        }

        protected override VizTypeSingleNumeric<string> CreateElement(int i, string value)
        {
            return new VizTypeSingleNumericString(i.ToString(), this, value);
        }

        public override void AddValue(object singValue)
        {
            // The argument must not be null, since ToString is called on it.
            AddValue(singValue.ToString());
        }
    }
}
