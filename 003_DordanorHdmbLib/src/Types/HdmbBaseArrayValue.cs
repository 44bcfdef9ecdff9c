/*
 * Adds unit metadata (Unit, UnitInfo1, UnitInfo2, UnitGroup) to the typed array and implements its
 * XML type description and XML value form. WriteTypeInfo emits the version 1 layout. ReadTypeInfo
 * accepts both that layout and the older version 0 layout, where the ID is the element text and
 * only Unit is stored. The value form written by WriteToXml and read by ReadFromXml carries ID,
 * units and translations but no length, so the array must already be sized before ReadFromXml
 * fills it.
 */
using System;
using System.Xml;
using Unity;
using Dordanor.HdmbLib.Exceptions;
using Dordanor.HdmbLib.Properties;
using Dordanor.HdmbLib.Interfaces;

namespace Dordanor.HdmbLib.Types
{
    /// <summary>
    /// Provides basetype that can be used for implementing
    /// arrays of simple data types.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class HdmbBaseArrayValue<T> : HdmbBaseArray<T>, IHdmbBaseTypeValue
    {
        protected HdmbBaseArrayValue() { }

        internal HdmbBaseArrayValue(string id, int count) : base(id, count) { }

        /// <summary>
        /// The element is not passed to a base constructor; the type description is read once here,
        /// through the virtual ReadTypeInfo.
        /// </summary>
        internal HdmbBaseArrayValue(XmlElement element)
        {
            ReadTypeInfo(element);
        }

        protected HdmbBaseArrayValue(HdmbBaseArrayValue<T> st) : base(st) {
            // Unit, UnitInfo1, UnitInfo2 and UnitGroup are copied to the clone.
            Unit = st.Unit;
            UnitInfo1 = st.UnitInfo1;
            UnitInfo2 = st.UnitInfo2;
            UnitGroup = st.UnitGroup;
        }

        #region public IArray implementation
        public string Unit { get; set; }
        public string UnitInfo1 { get; set; }
        public string UnitInfo2 { get; set; }
        public string UnitGroup { get; set; }
        #endregion

        #region internal methods
        internal override void WriteTypeInfo(XmlWriter writer)
        {
            // Nothing is written unless the inherited modified flag is set.
            if (modified)
            {
                writer.WriteStartElement(ValueKeyword);
                writer.WriteAttributeString(Resources.ID, id);
                // Length lets a reader size the array before the values arrive.
                writer.WriteAttributeString(Resources.Length, Count.ToString());

                WriteUnitInfos(writer);
                WriteOutputPositionInfo(writer);
                WriteTypeInfoFormatVersion(writer, 1);
                WriteTranslations(writer);
                WriteTypeInfoTags(writer);

                writer.WriteEndElement();
            }
        }
        internal override void ReadTypeInfo(XmlElement xmlElement)
        {
            var version = ReadTypeInfoFormatVersion(xmlElement);

            switch (version)
            {
                // first version
                case 0:
                    {

                        // In the version 0 layout the ID is the element text and only the length
                        // and Unit are attributes; the other unit fields, output position,
                        // translations and tags are left as they are.
                        id = xmlElement.InnerText;

                        Count = int.Parse(xmlElement.GetAttribute(Resources.Length));
                        Unit = xmlElement.GetAttribute(Resources.Unit);
                    }
                    break;
                // second version 
                case 1:
                    {
                        id = xmlElement.GetAttribute(Resources.ID);
                        // int.Parse throws when the Length attribute is missing, because
                        // GetAttribute then returns an empty string.
                        Count = int.Parse(xmlElement.GetAttribute(Resources.Length));
                        ReadUnitInfos(xmlElement);
                        ReadOutputPositionInfo(xmlElement);
                        ReadTranslations(xmlElement);
                        ReadTypeInfoTags(xmlElement);
                    }
                    break;
            }
        }
        #endregion

        #region protected methods
        protected void WriteUnitInfos(XmlWriter writer)
        {
            // Unit is always written, and the other three only when they are not String.Empty.
            // This matches ReadUnitInfos, which reads absent attributes back as empty strings.
            writer.WriteAttributeString(Resources.Unit, Unit);
            if (UnitInfo1 != String.Empty)
                writer.WriteAttributeString(Resources.UnitInfo1, UnitInfo1);
            if (UnitInfo2 != String.Empty)
                writer.WriteAttributeString(Resources.UnitInfo2, UnitInfo2);
            if (UnitGroup != String.Empty)
                writer.WriteAttributeString(Resources.UnitGroup, UnitGroup);
        }
        /// <summary>
        /// Reads the Unit-related attributes.
        /// </summary>
        /// <param name="xmlElement"></param>
        protected void ReadUnitInfos(XmlElement xmlElement)
        {
            Unit = xmlElement.GetAttribute(Resources.Unit);
            UnitGroup = xmlElement.GetAttribute(Resources.UnitGroup);
            UnitInfo1 = xmlElement.GetAttribute(Resources.UnitInfo1);
            UnitInfo2 = xmlElement.GetAttribute(Resources.UnitInfo2);
        }
        #endregion
        #region internal methods
        internal override void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement(ValueKeyword);
            // Uses the ID property here, whereas the type description writes the id field.
            writer.WriteAttributeString(Resources.ID, ID);
            WriteUnitInfos(writer);
            WriteTranslations(writer);
            WriteElementsToXml(writer);
            writer.WriteEndElement();
        }
        internal override void ReadFromXml(XmlElement xmlElement)
        {
            id = xmlElement.GetAttribute(Resources.ID);
            ReadUnitInfos(xmlElement);
            ReadTranslations(xmlElement);
            // Fills the existing array by index, so Count must already match the number of stored
            // values.
            ReadElementsFromXml(xmlElement);
        }
        #endregion
    }
}
