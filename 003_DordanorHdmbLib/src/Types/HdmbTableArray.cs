/*
 * Holds a fixed number of tables that all share one column layout, which is kept in a stem table
 * that also builds default tables. Table slots start as null, and a null slot stands for a table
 * of defaults that is built from the stem with the configured row count when needed. Columns may
 * be registered only until the type is locked, which happens on the first GetTable call or after
 * any binary or XML value read. Type info (stem layout, counts and id) goes through ReadTypeInfo
 * and WriteTypeInfo. Values go through the binary and XML value methods, which expect Count and
 * the stem to be set first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Exceptions;
using Dordanor.HdmbLib.Interfaces;
using Dordanor.HdmbLib.Properties;
using Unity;

namespace Dordanor.HdmbLib.Types
{
    [HdmbLegacyType("DORDANOR.HDMBLib.HDMBTableArray")]
    [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBTableArray")]
    internal class HdmbTableArray : HdmbBaseType, IHdmbValueTableArray
    {
        #region Member variables

        /// <summary>
        /// Element name that ReadFromXml looks for to rebuild the stem from its first child
        /// element.
        /// </summary>
        private const string StemTableKey = "StemTable";
        /// <summary>
        /// Element name that WriteToXml writes for a null slot and that ReadFromXml treats as a
        /// skipped position.
        /// </summary>
        private const string NullTableKey = "TableArray";

        /// <summary>
        /// One entry per table position; a null entry means the table at that position holds only
        /// stem defaults.
        /// </summary>
        protected internal List<HdmbTable> _tables = new List<HdmbTable>();

        private HdmbTableArrayStem _stemTable; // Implied by _tables, used to create defaults

        /// <summary>
        /// Row count given to every default table built by CreateDefaultTable.
        /// </summary>
        internal int tableRowCount;

        #endregion Member variables

        #region Construction

        protected HdmbTableArray()
        {
            _stemTable = null;
        }

        /// <summary>
        /// Injects the Unity container's dependencies into the stem, which is not created through
        /// the container; with no container nothing happens.
        /// </summary>
        protected override void BuildUpDependencies()
        {
            UnityContainer?.BuildUp(_stemTable);
        }

        internal HdmbTableArray(string id, int count, int rowCount) : base(id)
        {
            tableRowCount = rowCount;

            // The stem gets this array as its parent, so its Count follows this array's slot
            // count.
            _stemTable = new HdmbTableArrayStem(id, rowCount, this);

            // Goes through the Count setter, which pads _tables with null slots; e.g. count 3
            // gives three default tables.
            Count = count;
        }

        internal HdmbTableArray(XmlElement xmlElement) : base(xmlElement)
        {
            // Reads the stem, the counts and the id from type info; setting Count there fills
            // _tables with null slots.
            ReadTypeInfo(xmlElement);
        }

        protected HdmbTableArray(HdmbTableArray tablearray) : base(tablearray)
        {
            tableRowCount = tablearray.tableRowCount;

            if (tablearray.StemTable != null)
            {
                // The stem is copied with this clone as its parent, so the two arrays do not share
                // a column layout or item IDs.
                _stemTable = new HdmbTableArrayStem(tablearray.StemTable, this);
            }

            // Only the slot count is copied, not the tables, so every slot of the copy starts as
            // null and reads as default values.
            Count = tablearray.Count;
        }

        #endregion Construction

        internal override void SetValue(int iteration)
        {
        }

        /// <summary>
        /// Releases each filled table and the stem, then empties the slot list, which leaves Count
        /// at 0.
        /// </summary>
        internal override void FreeMemory()
        {
            base.FreeMemory();

            foreach (HdmbTable t in _tables)
            {
                t?.FreeMemory();
            }

            _stemTable.FreeMemory();

            _tables.Clear();
        }

        /// <summary>
        /// Each table is preceded by the one-byte flag that WriteToBinary writes, hence the +1;
        /// e.g. TableSize 40 and Count 3 give (40 + 1) * 3 = 123 bytes.
        /// </summary>
        public override int Size => (TableSize + 1) * Count;

        public int TableSize
        {
            get
            {
                // With no slots the stem is not consulted, so an empty array reports 0 even before
                // a stem exists.
                return Count != 0 ? StemTable.Size : 0;
            }
        }

        /// <summary>
        /// Returns the table at pos and stores a newly created default table in a null slot, so
        /// later edits to it are kept; a pos outside 0..Count-1 throws from the list indexer.
        /// </summary>
        public IHdmbValueTable GetTable(int pos)
        {
            HdmbTable table = _tables[pos];

            if (table == null)
            {
                table = CreateDefaultTable(pos);
                _tables[pos] = table;
            }

            // Once a table is handed out, the Register*Column methods throw, so the layout of
            // existing tables cannot change.
            TypeLocked = true;

            return table;
        }

        public string[] GetColumnList()
        {
            return StemTable.Columns.Keys.ToArray();
        }

        public Type GetColumnTypeByID(string columnID)
        {
            return StemTable.GetTypeByID(columnID);
        }

        /// <summary>
        /// Writes one flag byte and one table per slot; null slots are written in full as default
        /// tables, so every slot takes the same number of bytes, which ReadFromBinary relies on to
        /// skip them.
        /// </summary>
        internal override void WriteToBinary(BinaryWriter writer)
        {
            int i = 0;

            foreach (HdmbTable table in _tables)
            {
                if (table == null)
                {
                    writer.Write(false); // No table specified, so default values are written
                    // Position i is passed so the default table gets the stem's item ID for that
                    // slot.
                    CreateDefaultTable(i).WriteToBinary(writer);
                }
                else
                {
                    writer.Write(true); // Specified table follows
                    table.WriteToBinary(writer);
                }

                i++;
            }
        }

        /// <summary>
        /// Reads Count slots in the layout that WriteToBinary produces, so Count and the stem must
        /// already be set from type info.
        /// </summary>
        internal override void ReadFromBinary(BinaryReader reader)
        {
            HdmbTable table;
            long defaultTableSize = TableSize;

            for (int i = 0; i < Count; i++)
            {
                if (reader.ReadBoolean()) // Specified table or defaults?
                {
                    // GetTable first fills the slot with a default table, and the stored values
                    // then overwrite it.
                    table = (HdmbTable) GetTable(i);
                    table.ReadFromBinary(reader);
                    _tables[i] = table;
                }
                else
                {
                    // Skips the default table written by WriteToBinary and resets the slot to its
                    // default; the size comes from TableSize, so the stem must describe the same
                    // columns that were written.
                    reader.BaseStream.Position += defaultTableSize;
                    _tables[i] = null;
                }
            }

            // Locks column registration even when every slot held defaults.
            TypeLocked = true;
        }

        #region Manage XML

        public override string ValueKeyword => Resources.TableArray;

        public HdmbTableArrayStem StemTable => _stemTable;

        /// <summary>
        /// Writes nothing unless the type has been modified; the stem layout and the General
        /// element with the counts and id are what ReadTypeInfo needs to rebuild the array.
        /// </summary>
        internal override void WriteTypeInfo(XmlWriter writer)
        {
            if (modified)
            {
                writer.WriteStartElement(ValueKeyword);
                WriteOutputPositionInfo(writer);

                // Version 1 tells ReadTypeInfo to also read the position, translations and tags.
                WriteTypeInfoFormatVersion(writer, 1);

                WriteTranslations(writer);

                StemTable.WriteTypeInfo(writer);

                WriteTypeInfoGeneral(writer);

                WriteTypeInfoTags(writer);

                writer.WriteEndElement(); // ValueKeyword
            }
        }

        private void WriteTypeInfoGeneral(XmlWriter writer)
        {
            writer.WriteStartElement(Resources.General);
            writer.WriteAttributeString(Resources.TableCount, Count.ToString());
            writer.WriteAttributeString(Resources.TableRowCount, tableRowCount.ToString());
            writer.WriteAttributeString(Resources.ID, id);
            writer.WriteEndElement(); // General
        }

        /// <summary>
        /// Version 0 keeps the id as the element text and version 1 keeps it in an attribute; in
        /// both, the row and table counts come from attributes, and setting Count resizes the slot
        /// list.
        /// </summary>
        private void ReadTypeInfoGeneral(XmlElement xmlElement, int versionNum)
        {
            switch (versionNum)
            {
                case 0:
                    id = xmlElement.InnerText;
                    break;
                case 1:
                    id = xmlElement.GetAttribute(Resources.ID);
                    break;
            }

            tableRowCount = int.Parse(xmlElement.GetAttribute(Resources.TableRowCount));
            Count = int.Parse(xmlElement.GetAttribute(Resources.TableCount));
        }

        /// <summary>
        /// Reads the format version first; version 0 reads only the child elements, version 1 also
        /// reads the position, translations and tags, and any other version returns with nothing
        /// read.
        /// </summary>
        internal override void ReadTypeInfo(XmlElement xmlElement)
        {
            int version = ReadTypeInfoFormatVersion(xmlElement);

            switch (version)
            {
                case 0:
                    break;
                case 1:
                    ReadOutputPositionInfo(xmlElement);
                    ReadTranslations(xmlElement);
                    ReadTypeInfoTags(xmlElement);
                    break;
                default:
                    return;
            }

            // Child order does not matter: a Table element builds the stem with this array as its
            // parent, and a General element sets the id and counts.
            foreach (object node in xmlElement)
            {
                XmlElement el = node as XmlElement;
                if (el != null)
                {
                    if (el.Name == Resources.Table)
                    {
                        _stemTable = new HdmbTableArrayStem(el, this);
                        continue;
                    }

                    if (el.Name == Resources.General)
                    {
                        ReadTypeInfoGeneral(el, version);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the id and counts as attributes, then one element per slot in order, with a
        /// placeholder for null slots, so ReadFromXml can recover each position by counting.
        /// </summary>
        internal override void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement(ValueKeyword);

            writer.WriteAttributeString(Resources.ID, id);
            writer.WriteAttributeString(Resources.TableCount, Count.ToString());
            writer.WriteAttributeString(Resources.TableRowCount, tableRowCount.ToString());

            long pos = 0;
            foreach (HdmbTable table in _tables)
            {
                if (table == null)
                {
                    writer.WriteStartElement(NullTableKey);
                    // The placeholder's ID attribute only carries a readable note with the
                    // position.
                    writer.WriteAttributeString(Resources.ID, "Subtable at position " + pos + " is empty");
                    writer.WriteEndElement();
                }

                else
                {
                    table.WriteToXml(writer);
                }

                pos++;
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Rebuilds the slots from the element's children in document order; Count is set from the
        /// attribute first so GetTable can index every position.
        /// </summary>
        internal override void ReadFromXml(XmlElement xmlElement)
        {
            id = xmlElement.GetAttribute(Resources.ID);
            Count = int.Parse(xmlElement.GetAttribute(Resources.TableCount));
            tableRowCount = int.Parse(xmlElement.GetAttribute(Resources.TableRowCount));

            IEnumerator enumerator = xmlElement.GetEnumerator();

            int pos = 0;
            while (enumerator.MoveNext())
            {
                XmlElement el = enumerator.Current as XmlElement;
                if (el != null)
                {
                    if (el.Name == StemTableKey)
                    {
                        // The stem is read from the first child of this element, not from the
                        // element itself.
                        _stemTable = new HdmbTableArrayStem((XmlElement) el.FirstChild, this);
                    }
                    else if (el.Name == NullTableKey)
                    {
                        // A placeholder leaves its slot null and only moves to the next position.
                        pos++;
                    }
                    else
                    {
                        // Any other element is read as the table at the next position; e.g.
                        // children [table, placeholder, table] fill slots 0 and 2 and leave slot 1
                        // null.
                        HdmbTable table = (HdmbTable) GetTable(pos);

                        table.ReadFromXml(el);
                        _tables[pos] = table;
                        pos++;
                    }
                }
            }

            TypeLocked = true;
        }

        #endregion

        /// <summary>
        /// The copy constructor keeps the stem layout and slot count but leaves every table at
        /// defaults, and Unity then injects the clone's dependencies.
        /// </summary>
        public override object Clone()
        {
            HdmbTableArray o = new HdmbTableArray(this);
            UnityContainer?.BuildUp(o);

            return o;
        }

        /// <summary>
        /// Hides the base Count; the slot count is the length of the list.
        /// </summary>
        public new int Count
        {
            get
            {
                return _tables.Count;
            }

            set
            {
                // Shrinking drops the trailing slots; e.g. going from 5 to 2 removes positions 2
                // to 4 and their tables.
                if (_tables.Count > value)
                {
                    _tables.RemoveRange(value, _tables.Count - value);
                    return;
                }

                // Growing pads the list with null slots, which read as default tables; e.g. going
                // from 2 to 5 adds three.
                while (_tables.Count < value)
                {
                    _tables.Add(null);
                }
            }
        }

        /// <summary>
        /// Returns null when no stem exists; otherwise returns a new table with the stem's columns,
        /// the item ID for pos and the array's row count.
        /// </summary>
        private HdmbTable CreateDefaultTable(int pos)
        {
            if (StemTable == null)
            {
                return null;
            }

            HdmbTable table = new HdmbTable(StemTable, StemTable.GetItemID(pos)) {RowCount = tableRowCount};
            UnityContainer?.BuildUp(table);

            return table;
        }

        public int GetTableCount()
        {
            return Count;
        }

        public int ColumnCount => StemTable.ColumnCount;

        public int RowCount => tableRowCount;

        /// <summary>
        /// Each Register*Column method adds the column to the stem, which every default table is
        /// built from, and throws once the type is locked.
        /// </summary>
        public IHdmbArray RegisterLongColumn(string id, string unit)
        {
            if (TypeLocked)
            {
                throw new HdmbException(Resources.ErrorTypeIsLocked);
            }

            return StemTable.RegisterLongColumn(id, unit);
        }

        public IHdmbArray RegisterDoubleColumn(string id, string unit)
        {
            if (TypeLocked)
            {
                throw new HdmbException(Resources.ErrorTypeIsLocked);
            }

            return StemTable.RegisterDoubleColumn(id, unit);
        }

        public IHdmbArray RegisterStringColumn(string id, int stringLength)
        {
            if (TypeLocked)
            {
                throw new HdmbException(Resources.ErrorTypeIsLocked);
            }

            return StemTable.RegisterStringColumn(id, stringLength);
        }

        public IHdmbArray RegisterFloatColumn(string id, string unit)
        {
            if (TypeLocked)
            {
                throw new HdmbException(Resources.ErrorTypeIsLocked);
            }

            return StemTable.RegisterFloatColumn(id, unit);
        }

        public bool DoesColumnIDExist(string id)
        {
            return StemTable.DoesColumnIDExist(id);
        }

        public string GetUnit(string id)
        {
            return StemTable.GetUnit(id);
        }
    }
}
