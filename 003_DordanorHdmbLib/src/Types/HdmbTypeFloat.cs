/*
 * Stores a single float value and defines how it is written and read in binary, how it is parsed
 * from text, and how it is cloned. NaN stands for "no value" in every constructor except the copy
 * constructor, and it is also the result of unparseable text. The value for a given iteration is
 * taken from the values list inherited from the generic base.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Exceptions;
using Dordanor.HdmbLib.Properties;
using Unity;

namespace Dordanor.HdmbLib.Types
{
    [HdmbLegacyType("DORDANOR.HDMBLib.HDMBTypeFloat")]
    [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBTypeFloat")]
    internal class HdmbTypeFloat : HdmbBaseTypeValue< float >
    {
        protected HdmbTypeFloat()
        {
            this.SetFloatSize();
            // The value starts as NaN until a real value is set or read.
            this.Val = float.NaN;
        }

        internal HdmbTypeFloat(string id)
            : base(id)
        {
            this.SetFloatSize();
            this.Val = float.NaN;
        }

        internal HdmbTypeFloat(XmlElement xmlElement)
            : base(xmlElement)
        {
            this.SetFloatSize();
            this.Val = float.NaN;
        }

        /// <summary>
        /// The copy keeps the source's value and the state copied by the base constructors.
        /// </summary>
        protected HdmbTypeFloat(HdmbTypeFloat dt)
            : base(dt)
        {
        }

        private void SetFloatSize()
        {
            // Each float value takes 4 bytes, matching the single written by WriteToBinary.
            HdmbTypeFloat.size = 4;
        }

        public override string ValueKeyword => Resources.FloatValue;

        internal override void WriteToBinary(BinaryWriter writer)
        {
            writer.Write(this.Val);
        }

        internal override void ReadFromBinary(BinaryReader reader)
        {
            this.values.Add(reader.ReadSingle());
            // Val is set to the first entry in the values list, not to the value just read.
            this.Val = this.values.FirstOrDefault();
        }

        public override object Clone()
        {
            var c = new HdmbTypeFloat(this);
            // The clone is built up with the same container, so it gets its dependencies such as
            // Logger.
            this.UnityContainer?.BuildUp(c);
            return c;
        }

        internal override float ValueFromString(string text)
        {
            // Parses with the invariant culture and allows thousands separators, for example
            // "1,234.5" gives 1234.5. Text that cannot be parsed gives NaN, and no exception is
            // thrown.
            if (!float.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out float val))
            {
                val = float.NaN;
            }

            return val;
        }

        internal override void SetValue(int iteration)
        {
            this.Val = this.Values[iteration];
        }
    }
}
