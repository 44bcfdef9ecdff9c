/*
 * Holds a boolean value that is stored as one byte in binary and parsed from text with bool.Parse.
 * Values read from binary are appended to the values list, and SetValue picks the entry for an
 * iteration.
 */
using System.IO;
using System.Linq;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Properties;
using Unity;

namespace Dordanor.HdmbLib.Types
{
    [HdmbLegacyType("DORDANOR.HDMBLib.HDMBTypeBool")]
    [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBTypeBool")]
    internal class HdmbTypeBool : HdmbBaseType<bool>
    {
        #region Construction

        static HdmbTypeBool()
        {
            // Matches the single byte that BinaryWriter writes for a bool.
            size = 1; // a bool is one byte
        }

        protected HdmbTypeBool() {}
        internal HdmbTypeBool(string id) : base(id) {}

        internal HdmbTypeBool(System.Xml.XmlElement xmlElement) : base(xmlElement) {}

        protected HdmbTypeBool(HdmbTypeBool tl) : base(tl) {}

        #endregion Construction

        #region Manage XML

        public override string ValueKeyword => Resources.BoolValue;

        #endregion Manage XML

        internal override void WriteToBinary(BinaryWriter writer)
        {
            writer.Write(Val);
        }

        internal override void ReadFromBinary(BinaryReader reader)
        {
            // Each read appends to values, and Val becomes the first entry read, not the latest.
            values.Add(reader.ReadBoolean());
            Val = values.First();
        }

        public override object Clone()
        {
            HdmbTypeBool o = new HdmbTypeBool(this);
            UnityContainer?.BuildUp(o);

            return o;
        }

        internal override bool ValueFromString(string text)
        {
            // Accepts "true" or "false" in any letter case and throws on other text.
            return bool.Parse(text);
        }

        internal override void SetValue(int iteration)
        {
            Val = Values[iteration];
        }
    }
}
