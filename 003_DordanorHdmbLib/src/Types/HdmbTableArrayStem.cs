/*
 * Describes the column layout shared by every table of an array and names each table position, so
 * the array can build default tables and serialize its layout. It is a table itself, and adds a
 * map from position to ID that is written into and read from its type info under a SpecificIDs
 * element. Its Count is the owning array's slot count, so it needs its parent until FreeMemory
 * clears that link.
 */
using System.Collections.Generic;
using System.Xml;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Exceptions;
using Dordanor.HdmbLib.Interfaces;
using Dordanor.HdmbLib.Properties;

namespace Dordanor.HdmbLib.Types
{
    [HdmbLegacyType("DORDANOR.HDMBLib.HDMBTableArrayStem")]
    [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBTableArrayStem")]
    public class HdmbTableArrayStem : HdmbTable, IHdmbTableArray
    {
        private HdmbTableArray _parent;

        private const string KeywordElementIDs = "SpecificIDs";
        private const string KeywordElementID = "ID";

        private const string KeywordAttributeIDpos = "Pos";
        private const string KeywordAttributeIDname = "Name";

        #region Member variables

        /// <summary>
        /// Maps a table position to an item ID; a position with no entry falls back to its number.
        /// </summary>
        private readonly Dictionary<int, string> _ids = new Dictionary<int, string>();

        #endregion Member variables

        #region Construction

        internal HdmbTableArrayStem(string id, int rowCount, HdmbTableArray parent) : base(id, rowCount)
        {
            _parent = parent;
        }

        internal HdmbTableArrayStem(HdmbTableArrayStem table, HdmbTableArray parent) : base(table)
        {
            // Copies the IDs into this stem's own dictionary, so changes to the copy do not reach
            // the source.
            foreach (KeyValuePair<int, string> kv in table._ids)
            {
                _ids.Add(kv.Key, kv.Value);
            }

            _parent = parent;
        }

        internal HdmbTableArrayStem(XmlElement xmlElement, HdmbTableArray parent) : base(xmlElement)
        {
            _parent = parent;
        }

        #endregion Construction

        /// <summary>
        /// Exposes the base table's column dictionary, keyed by column ID, which the array uses to
        /// list its columns.
        /// </summary>
        public IDictionary<string, HdmbBaseArray> Columns => _columns;

        #region Manage XML

        protected override void WriteTypeInfoSpecific(XmlWriter writer)
        {
            base.WriteTypeInfoSpecific(writer);

            // Written after the base type info; an empty map still writes an empty SpecificIDs
            // element.
            writer.WriteStartElement(KeywordElementIDs);
            foreach (KeyValuePair<int, string> kv in _ids)
            {
                writer.WriteStartElement(KeywordElementID);

                writer.WriteAttributeString(KeywordAttributeIDpos, kv.Key.ToString());
                writer.WriteAttributeString(KeywordAttributeIDname, kv.Value);

                writer.WriteEndElement(); // ID
            }
            writer.WriteEndElement(); // IDs
        }

        protected override void ReadTypeInfoSpecific(XmlElement xmlElement)
        {
            base.ReadTypeInfoSpecific(xmlElement);

            // GetElementsByTagName searches all descendants, and only the first match is read; if
            // the element is missing, the map stays as it is.
            XmlNodeList idListElements = xmlElement.GetElementsByTagName(KeywordElementIDs);
            if (idListElements.Count > 0)
            {
                foreach (XmlElement el in idListElements[0])
                {
                    XmlAttribute posAttr = el.Attributes[KeywordAttributeIDpos];
                    XmlAttribute nameAttr = el.Attributes[KeywordAttributeIDname];

                    RegisterItemID(int.Parse(posAttr.Value), nameAttr.Value);
                }
            }
        }

        #endregion Manage XML

        #region Data access

        public void RegisterItemID(int item, string id)
        {
            // Overwrites any ID already registered at that position.
            _ids[item] = id;
        }

        public string GetItemID(int item)
        {
            // E.g. with no entry for position 2, the ID is "2".
            return _ids.ContainsKey(item) ? _ids[item] : item.ToString();
        }

        #endregion Data access

        public int Count => _parent.Count;

        internal override void FreeMemory()
        {
            base.FreeMemory();

            // Drops the parent link, after which Count can no longer be read.
            _parent = null;
            _ids.Clear();
        }
    }
}
