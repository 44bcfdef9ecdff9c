/*
 * Generic base for single-value HDMB types: it holds one value of T in Val plus a list of values,
 * and implements the XML type description and the XML value form. Derived types set the static
 * byte size and parse values from text through ValueFromString. The type description is written in
 * the version 1 layout. Reading accepts version 0, with the ID as element text, and version 1,
 * with an ID attribute plus output position, translations and tags.
 */
using Dordanor.HdmbLib.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Dordanor.HdmbLib.Types
{
    /// <summary>
    /// Provides basetype for implementing Value-Types in a standard form, so
    /// that Value-types can be supported within the VELLELIO.LAB HDMB-File-Format.
    /// </summary>
    /// <typeparam name="T">UserProgram Type that supposed to be wrapped into a
    /// HdmbType</typeparam>
    public abstract class HdmbBaseType<T> : HdmbBaseType
    {
        protected static int size = -1;
        /// <summary>
        /// Unlike the arrays there is no length prefix: Size is just the per-type byte count, and
        /// it throws while size is still -1.
        /// </summary>
        public override int Size { get => (HdmbBaseType<T>.size >= 0) ? HdmbBaseType<T>.size : throw new InvalidOperationException(); }


        #region public properties
        //EGeneric value member used for quickly accessing value type without
        // managing this type features
        public T Val { get; set; }
        #endregion

        internal abstract T ValueFromString(string text);

        internal List<T> values = new List<T>();
        /// <summary>
        /// Each read wraps the list in a new read-only view rather than copying it.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<T> Values { get => new System.Collections.ObjectModel.ReadOnlyCollection<T>(values); }

        //---------------------------------------------------------------------
        protected HdmbBaseType() { }
        internal HdmbBaseType(string id) : base(id) { }
        internal HdmbBaseType(XmlElement element) : base(element) { ReadTypeInfo(element); }
        /// <summary>
        /// Copies Val only; the copy's values list starts empty from its field initializer.
        /// </summary>
        protected HdmbBaseType(HdmbBaseType<T> type) : base(type) { Val = type.Val; }



        #region internal methods
        internal override void WriteTypeInfo(XmlWriter writer)
        {
            if (modified)
            {
                writer.WriteStartElement(ValueKeyword);
                writer.WriteAttributeString(Properties.Resources.ID, id);
                WriteOutputPositionInfo(writer);
                WriteTranslations(writer);
                WriteTypeInfoFormatVersion(writer, 1);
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
                        id = xmlElement.InnerText;
                    }
                    break;


                // second version 
                case 1:
                    {
                        id = xmlElement.GetAttribute(Properties.Resources.ID);
                        ReadOutputPositionInfo(xmlElement);
                        ReadTranslations(xmlElement);
                        ReadTypeInfoTags(xmlElement);
                    }
                    break;

            }
        }
        internal override void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement(ValueKeyword);
            writer.WriteAttributeString(Properties.Resources.ID, id);
            // The value is written as Val.ToString() text and read back through ValueFromString,
            // so the two must agree on the text format.
            writer.WriteString(Val.ToString());
            writer.WriteEndElement();
        }
        internal override void ReadFromXml(XmlElement xmlElement)
        {
            id = xmlElement.GetAttribute(Properties.Resources.ID);
            Val = ValueFromString(xmlElement.InnerText);
        }
        #endregion
        internal override void FreeMemory()
        {
            base.FreeMemory();
            // Clears only the values list after the base release; Val keeps its value.
            values.Clear();
        }
    }
}
