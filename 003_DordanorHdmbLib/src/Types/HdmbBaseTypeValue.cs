/*
 * Adds a unit, a unit group and two further unit fields to a single typed value, and implements
 * its XML output in two forms. WriteTypeInfo and ReadTypeInfo describe the type itself: ID, units,
 * output position, translations and tags. WriteToXml and ReadFromXml carry the ID, units and the
 * current value. Reading the value back relies on ValueFromString from the concrete type.
 */
using System;
using System.Globalization;
using System.Xml;
using Dordanor.HdmbLib.Interfaces;

namespace Dordanor.HdmbLib.Types
{
    public abstract class HdmbBaseTypeValue< T > : HdmbBaseType< T >, IHdmbBaseTypeValue
    {
        protected HdmbBaseTypeValue()
        {
        }

        internal HdmbBaseTypeValue(string id)
            : base(id)
        {
        }

        internal HdmbBaseTypeValue(XmlElement element)
            : base(element)
        {
        }

        protected HdmbBaseTypeValue(HdmbBaseTypeValue< T > type)
            : base(type)
        {
            // The copy takes all four unit fields along with the state copied by the base
            // constructor.
            this.Unit = type.Unit;
            this.UnitGroup = type.UnitGroup;
            this.UnitInfo1 = type.UnitInfo1;
            this.UnitInfo2 = type.UnitInfo2;
        }

        public string Unit { get; set; }
        public string UnitInfo1 { get; set; }
        public string UnitInfo2 { get; set; }
        public string UnitGroup { get; set; }

        internal override void WriteTypeInfo(XmlWriter writer)
        {
            // Type info is written only for instances whose modified flag is set; a freshly copied
            // instance has it cleared and writes nothing.
            if (this.modified == true)
            {
                writer.WriteStartElement(this.ValueKeyword);
                writer.WriteAttributeString(Properties.Resources.ID, this.id);
                this.WriteUnitInfos(writer);
                this.WriteOutputPositionInfo(writer);
                this.WriteTranslations(writer);
                // Registers format version 1 for this class, which ReadTypeInfo then uses to
                // choose its branch.
                this.WriteTypeInfoFormatVersion(writer, 1);
                this.WriteTypeInfoTags(writer);
                writer.WriteEndElement();
            }
        }

        internal override void ReadTypeInfo(XmlElement xmlElement)
        {
            switch (this.ReadTypeInfoFormatVersion(xmlElement))
            {
                // In format 0 the ID is the element's text, and only the unit is read as an
                // attribute.
                case 0:
                    this.id = xmlElement.InnerText;
                    this.Unit = xmlElement.GetAttribute(Properties.Resources.Unit);
                    break;

                case 1:
                    // Tags are read before anything else in format 1. A version other than 0 or 1
                    // matches no case, and nothing is read.
                    this.ReadTypeInfoTags(xmlElement);
                    this.id = xmlElement.GetAttribute(Properties.Resources.ID);
                    this.ReadUnitInfos(xmlElement);
                    this.ReadOutputPositionInfo(xmlElement);
                    this.ReadTranslations(xmlElement);
                    break;
            }
        }

        protected void WriteUnitInfos(XmlWriter writer)
        {
            writer.WriteAttributeString(Properties.Resources.Unit, this.Unit);

            // Null optional fields are left out. On read they come back as empty strings, because
            // GetAttribute returns empty for missing attributes.
            if (this.UnitInfo1 != null)
            {
                writer.WriteAttributeString(Properties.Resources.UnitInfo1, this.UnitInfo1);
            }

            if (this.UnitInfo2 != null)
            {
                writer.WriteAttributeString(Properties.Resources.UnitInfo2, this.UnitInfo2);
            }

            if (this.UnitGroup != null)
            {
                writer.WriteAttributeString(Properties.Resources.UnitGroup, this.UnitGroup);
            }
        }

        protected void ReadUnitInfos(XmlElement xmlElement)
        {
            this.Unit = xmlElement.GetAttribute(Properties.Resources.Unit);
            this.UnitGroup = xmlElement.GetAttribute(Properties.Resources.UnitGroup);
            this.UnitInfo1 = xmlElement.GetAttribute(Properties.Resources.UnitInfo1);
            this.UnitInfo2 = xmlElement.GetAttribute(Properties.Resources.UnitInfo2);
        }

        internal override void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement(this.ValueKeyword);
            writer.WriteAttributeString(Properties.Resources.ID, this.id);
            // Only the ID and unit fields go with the value; tags, translations and output
            // position are written only with the type info.
            this.WriteUnitInfos(writer);
            // The value goes out with the invariant culture; ReadFromXml parses it back through
            // ValueFromString.
            writer.WriteString(Convert.ToString(this.Val, CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }

        internal override void ReadFromXml(XmlElement xmlElement)
        {
            this.id = xmlElement.GetAttribute(Properties.Resources.ID);
            this.ReadUnitInfos(xmlElement);
            this.Val = this.ValueFromString(xmlElement.InnerText);
        }
    }
}
