/*
 * Holds a 32-bit integer value that is written as 4 bytes in binary, with int.MinValue as the
 * unset value. Reads append to the values list, and SetValue picks the entry for an iteration.
 */
using System.IO;
using System.Linq;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Properties;
using Unity;

namespace Dordanor.HdmbLib.Types
{
    [HdmbLegacyType("DORDANOR.HDMBLib.HDMBTypeLong")]
    [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBTypeLong")]
    internal class HdmbTypeLong : HdmbBaseTypeValue<int>
    {
        #region Construction

        static HdmbTypeLong()
        {
            size = 4; // int is assumed to be 32-bit
        }

        protected HdmbTypeLong()
        {
            // int.MinValue stands for no value until one is set or read.
            Val = int.MinValue;
        }

        internal HdmbTypeLong(string id) : base(id)
        {
            Val = int.MinValue;
        }

        internal HdmbTypeLong(System.Xml.XmlElement xmlElement) : base(xmlElement)
        {
            Val = int.MinValue;
        }

        protected HdmbTypeLong(HdmbTypeLong tl) : base(tl) {}

        #endregion Construction

        #region Manage XML

        public override string ValueKeyword => Resources.LongValue;

        #endregion Manage XML

        internal override void WriteToBinary(BinaryWriter writer)
        {
            writer.Write(Val);
        }

        internal override void ReadFromBinary(BinaryReader reader)
        {
            values.Add(reader.ReadInt32());
            // Val becomes the first value read, not the latest.
            Val = values.FirstOrDefault();
        }

        public override object Clone()
        {
            HdmbTypeLong o = new HdmbTypeLong(this);
            UnityContainer?.BuildUp(o);

            return o;
        }

        internal override int ValueFromString(string text)
        {
            // Unlike the double type, text that is not an integer makes int.Parse throw rather
            // than yield the unset value.
            return int.Parse(text);
        }

        internal override void SetValue(int iteration)
        {
            Val = Values[iteration];
        }
    }
}
