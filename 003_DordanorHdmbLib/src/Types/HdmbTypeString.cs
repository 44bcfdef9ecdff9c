/*
 * Holds a string capped at a length limit, with null stored as empty text. The Val setter enforces
 * the cap, so changing the limit through Count reassigns Val to trim it. In binary the value is
 * written as its length, followed by the text padded with '\0' to the limit, and reading cuts the
 * text at the first '\0'. Type info carries the limit as an attribute.
 */
using System;
using System.IO;
using System.Linq;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Properties;
using Unity;

namespace Dordanor.HdmbLib.Types
{
    [HdmbLegacyType("DORDANOR.HDMBLib.HDMBTypeString")]
    [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBTypeString")]
    internal class HdmbTypeString : HdmbBaseType<string>
    {
        #region Member variables

        public const char NullChar = '\0';

        /// <summary>
        /// Maximum number of characters kept in Val, and also the padded length written to binary.
        /// </summary>
        private int _lengthLimit;

        #endregion Member variables

        /// <summary>
        /// Count here is the length limit, not a number of items.
        /// </summary>
        public int Count
        {
            get
            {
                return _lengthLimit;
            }

            set
            {
                _lengthLimit = value;
                // Trims only when the new limit is shorter than the current text; e.g. limit 3
                // turns "abcdef" into "abc".
                if (_lengthLimit < Val.Length)
                {
                    Val = Val; // Not actually a loop, cuts the string to size _lengthLimit
                }
            }
        }

        #region Construction

        protected HdmbTypeString()
        {
            Val = string.Empty;
        }

        internal HdmbTypeString(string id, int length) : base(id)
        {
            _lengthLimit = length;
            Val = string.Empty;
        }

        internal HdmbTypeString(System.Xml.XmlElement xmlElement) : base(xmlElement)
        {
            Val = string.Empty;
        }

        protected HdmbTypeString(HdmbTypeString st) : base(st)
        {
            // Copies the limit through the Count setter, which trims Val if it is longer than the
            // limit.
            Count = st.Count;
        }

        #endregion Construction

        /// <summary>
        /// Counts the padded characters, one extra byte and the 4-byte length written first; e.g.
        /// limit 10 gives 15.
        /// </summary>
        public override int Size => _lengthLimit + 1 + 4;

        public new string Val
        {
            get
            {
                return base.Val;
            }
            set
            {
                // Null becomes empty text, so Val.Length can be read without a null check.
                if (value == null)
                {
                    base.Val = string.Empty;
                    return;
                }

                // Text longer than the limit is cut; e.g. limit 4 and "abcdef" store "abcd".
                base.Val = value.Length > _lengthLimit ? value.Substring(0, _lengthLimit) : value;
            }
        }

        #region Manage XML

        public override string ValueKeyword => Resources.StringValue;

        #endregion Manage XML

        internal override void WriteToBinary(BinaryWriter writer)
        {
            // Pads to exactly _lengthLimit characters; e.g. limit 5 and "ab" give "ab\0\0\0".
            string text = string.IsNullOrEmpty(Val)
            ? new string(NullChar, _lengthLimit)
            : Val + new string(NullChar, _lengthLimit - Val.Length);

            // The real length is written before the padded text, and BinaryWriter then adds its
            // own length prefix for the string.
            writer.Write(Val.Length);
            writer.Write(text);
        }

        internal override void ReadFromBinary(BinaryReader reader)
        {
            // Consumes the leading length, then the padded string, which is cut at the first '\0',
            // so "ab\0\0\0" reads back as "ab".
            int longCount = reader.ReadInt32();
            string text = reader.ReadString();
            if (text.Contains(NullChar))
            {
                int nullpos = text.IndexOf(NullChar);
                text = text.Remove(nullpos);
            }

            values.Add(text);
            Val = values.FirstOrDefault();
        }

        public override object Clone()
        {
            HdmbTypeString o = new HdmbTypeString(this);
            UnityContainer?.BuildUp(o);

            return o;
        }

        internal override void SetValue(int iteration)
        {
            Val = Values[iteration];
        }

        internal override void WriteTypeInfo(System.Xml.XmlWriter writer)
        {
            // Writes nothing unless modified; the limit is written as an attribute so ReadTypeInfo
            // can restore it.
            if (modified)
            {
                writer.WriteStartElement(ValueKeyword);

                writer.WriteAttributeString(Resources.ID, id);
                writer.WriteAttributeString(Resources.StringLength, _lengthLimit.ToString());

                WriteOutputPositionInfo(writer);
                WriteTranslations(writer);

                WriteTypeInfoFormatVersion(writer, 1);
                WriteTypeInfoTags(writer);

                writer.WriteEndElement(); // ValueKeyword
            }
        }

        internal override void ReadTypeInfo(System.Xml.XmlElement xmlElement)
        {
            // Both versions read the limit; version 0 takes the id from the element text, version
            // 1 takes it from an attribute along with the position, translations and tags, and any
            // other version reads nothing.
            switch (ReadTypeInfoFormatVersion(xmlElement))
            {
                case 0:
                    id = xmlElement.InnerText;
                    _lengthLimit = int.Parse(xmlElement.GetAttribute(Resources.StringLength));
                    break;
                case 1:
                    id = xmlElement.GetAttribute(Resources.ID);
                    _lengthLimit = int.Parse(xmlElement.GetAttribute(Resources.StringLength));
                    ReadOutputPositionInfo(xmlElement);
                    ReadTranslations(xmlElement);
                    ReadTypeInfoTags(xmlElement);
                    break;

            }
        }

        internal override string ValueFromString(string text)
        {
            return text;
        }
    }
}
