/*
 * Holds a double value that is written as 8 bytes in binary and parsed from text with en-us number
 * rules, with NaN marking a value that is not set or could not be parsed. Reads append to the
 * values list, and SetValue picks the entry for an iteration.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Properties;
using Unity;

namespace Dordanor.HdmbLib.Types
{
    [HdmbLegacyType("DORDANOR.HDMBLib.HDMBTypeDouble")]
    [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBTypeDouble")]
    internal class HdmbTypeDouble : HdmbBaseTypeValue<double>
    {
        #region Construction

        static HdmbTypeDouble()
        {
            size = 8; // double is 64bit
        }

        protected HdmbTypeDouble()
        {
            // NaN stands for no value until one is set or read.
            Val = double.NaN;
        }

        internal HdmbTypeDouble(string id) : base(id)
        {
            Val = double.NaN;
        }

        internal HdmbTypeDouble(System.Xml.XmlElement xmlElement) : base(xmlElement)
        {
            Val = double.NaN;
        }

        protected HdmbTypeDouble(HdmbTypeDouble dt) : base(dt) {}

        #endregion Construction

        internal override void WriteToBinary(BinaryWriter writer)
        {
            writer.Write(Val);
        }

        internal override void ReadFromBinary(BinaryReader reader)
        {
            values.Add(reader.ReadDouble());
            // Val becomes the first value read, not the latest.
            Val = values.First();
        }

        public override object Clone()
        {
            HdmbTypeDouble o = new HdmbTypeDouble(this);
            UnityContainer?.BuildUp(o);

            return o;
        }

        #region Manage XML

        public override string ValueKeyword => Resources.DoubleValue;

        #endregion Manage XML

        internal override double ValueFromString(string text)
        {
            double val;
            // en-us fixes the decimal point whatever the machine culture is, and text that fails
            // to parse returns NaN instead of throwing; e.g. "1.5" gives 1.5, but "1,5" gives NaN
            // because Float does not allow a thousands separator.
            return double.TryParse(text, NumberStyles.Float, CultureInfo.GetCultureInfo("en-us"), out val)
            ? val
            : double.NaN
            ;
        }

        internal override void SetValue(int iteration)
        {
            Val = Values[iteration];
        }
    }
}
