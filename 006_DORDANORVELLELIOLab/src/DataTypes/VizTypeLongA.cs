using System;
using System.Globalization;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeLongA : VizTypeArray<Int32>
    {
        protected override VizTypeSingleNumeric<Int32> CreateElement(int i, Int32 value)
        {
           return (new VizTypeLong(i.ToString(), this, value));
        }

        /// <summary>
        /// Converts through double first so decimal strings such as "3.0" are accepted;
        /// Convert.ToInt32 then rounds to the nearest even value.
        /// </summary>
        public override void AddValue(object singValue)
        {
            var t = Convert.ToDouble(singValue, CultureInfo.GetCultureInfo("en-us"));
            AddValue(Convert.ToInt32(t));
        }

        public VizTypeLongA() :
            base()
        {
        }
    }
}
