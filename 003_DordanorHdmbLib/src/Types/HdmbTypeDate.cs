/*
 * Holds a date value, stored in binary as the 64-bit DateTime.ToBinary form and in XML as text in
 * the resource date format. Most constructors start the value at DateTime.MinValue, reads append
 * to the values list, and SetValue picks the entry for an iteration.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Properties;
using Unity;

namespace Dordanor.HdmbLib.Types
{
    [HdmbLegacyType("DORDANOR.HDMBLib.HDMBTypeDate")]
    [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBTypeDate")]
    internal class HdmbTypeDate : HdmbBaseType<DateTime>
    {
        #region Construction

        static HdmbTypeDate()
        {
            // Matches the Int64 written by WriteToBinary.
            size = 8; // a datetime object is 8 bytes
        }

        /// <summary>
        /// Each constructor starts the value at DateTime.MinValue, except the copy constructor,
        /// whose clone keeps the source date.
        /// </summary>
        public HdmbTypeDate()
        {
            Init();
        }

        internal HdmbTypeDate(string id) : base(id)
        {
            Init();
        }

        internal HdmbTypeDate(System.Xml.XmlElement xmlElement) : base(xmlElement)
        {
            Init();
        }

        protected HdmbTypeDate(HdmbTypeDate tDate) : base(tDate)
        {
        }

        private void Init()
        {
            Val = DateTime.MinValue;
        }

        #endregion Construction

        #region Manage XML

        public override string ValueKeyword => Resources.DateValue;

        #endregion Manage XML

        internal override void WriteToBinary(BinaryWriter writer)
        {
            // ToBinary keeps the DateTime Kind, which FromBinary in ReadFromBinary restores.
            writer.Write(Val.ToBinary());
        }

        internal override void ReadFromBinary(BinaryReader reader)
        {
            values.Add(DateTime.FromBinary(reader.ReadInt64()));
            // Val becomes the first value read, not the latest.
            Val = values.FirstOrDefault();
        }

        public override object Clone()
        {
            HdmbTypeDate o = new HdmbTypeDate(this);
            UnityContainer?.BuildUp(o);

            return o;
        }

        /// <summary>
        /// The text is formatted with the same DateFormat that ValueFromString parses, so written
        /// values read back.
        /// </summary>
        internal override void WriteToXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement(ValueKeyword);
            writer.WriteAttributeString(Resources.ID, id);
            writer.WriteString(System.Xml.XmlConvert.ToString(Val, Resources.DateFormat));
            writer.WriteEndElement();
        }

        internal override DateTime ValueFromString(string text)
        {
            // The text must match DateFormat exactly, or ParseExact throws a FormatException.
            return DateTime.ParseExact(text, Resources.DateFormat, CultureInfo.InvariantCulture);
        }

        internal override void SetValue(int iteration)
        {
            Val = Values[iteration];
        }
    }
}
