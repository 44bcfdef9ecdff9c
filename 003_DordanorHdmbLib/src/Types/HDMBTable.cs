/*
 * Holds a table of typed columns with a fixed row count and moves its values between memory, XML
 * and a binary stream. Callers set or read whole columns or single items by column id. Each setter
 * stores the values, then calls FireOnLockIt and writes a debug log entry. Structure travels
 * separately from data: WriteTypeInfo and ReadTypeInfo carry id, row count, translations, tags and
 * column definitions, while the binary and XML pairs carry values. The binary reader and the
 * float, long and string XML loaders need their columns already in _columns, so structure must be
 * read before data. Both data readers end by setting TypeLocked.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Dordanor.Diagnostics;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Interfaces;
using Dordanor.HdmbLib.Properties;
using Dordanor.Translation;
using Unity;

namespace Dordanor.HdmbLib.Types
{
    /// <summary>
    /// Each attribute records a further name string for this class; HdmbLegacyTypeAttribute allows
    /// several per class.
    /// </summary>
    [HdmbLegacyType("DORDANOR.HDMBLib.HDMBTable")]
    [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBTable")]
    public class HdmbTable : HdmbBaseTable, IHdmbValueTable
    {
        #region Construtors
        /// <summary>
        /// Leaves all setup to the base; being protected, it is reachable only from subclasses.
        /// </summary>
        protected HdmbTable()
            { }

        internal HdmbTable(string id, int rows)
            : base(id, rows)
        { }

        /// <summary>
        /// The base constructor receives the element first, then ReadTypeInfo reads id, rows,
        /// metadata and columns from that same element.
        /// </summary>
        internal HdmbTable(XmlElement xmlElement)
            : base(xmlElement)
        {
            ReadTypeInfo(xmlElement);
        }

        /// <summary>
        /// Copy constructor used by Clone; what gets copied is decided by the base.
        /// </summary>
        protected HdmbTable(HdmbTable table) : base(table)
        {}

        /// <summary>
        /// Creates a table from another base table under the given id, by way of the base.
        /// </summary>
        internal HdmbTable(HdmbBaseTable table, string id) 
            : base(table, id)
        { }
        #endregion        

        #region IHdmbValueTable Members

        /// <summary>
        /// Replaces a whole long column. The entry under id is cast to HdmbArrayLong, so an id
        /// holding another column type fails the cast. Any exception, that one included, is
        /// rethrown as a plain Exception whose message joins the original type, message, id, source
        /// and stack trace. Callers must therefore catch Exception rather than the original type.
        /// </summary>
        public void SetLongArray(string id, int[] val)
        {
            try
            {
                var longDataArray = ((HdmbArrayLong)_columns[id]);
                longDataArray.Val = val;
                // Reached only after the store succeeds, so a failed cast or assignment skips both
                // this call and the log entry.
                FireOnLockIt();
                LogDataReceived(id, CallerMemberInfo.Create(GetType(), nameof(SetLongArray)));
            } 
            catch (Exception e)
            {
                throw new Exception(e.GetType() + "\n" + e.Message + ": " + id + "\n" + e.Source + "\n" + e.StackTrace);
            }
        }
        

        /// <summary>
        /// Unlike the long setters, the double, float and string setters let exceptions propagate
        /// unwrapped.
        /// </summary>
        public void SetDoubleArray(string id, double[] val)
        {
            ((HdmbArrayDouble)_columns[id]).Val = val;
            FireOnLockIt();
            LogDataReceived(id, CallerMemberInfo.Create(GetType(), nameof(SetDoubleArray)));
        }
        
        public void SetFloatArray(string id, float[] val)
        {
            ((HdmbArrayFloat)_columns[id]).Val = val;
            FireOnLockIt();
            LogDataReceived(id, CallerMemberInfo.Create(GetType(), nameof(SetFloatArray)));
        }
        
        /// <summary>
        /// String columns can be replaced whole here although IHdmbValueTable declares no such
        /// setter; AddStringColomnFromXml relies on it.
        /// </summary>
        public void SetStringArray(string id, string[] val)
        {
            ((HdmbArrayString)_columns[id]).Val = val;
            FireOnLockIt();
            LogDataReceived(id, CallerMemberInfo.Create(GetType(), nameof(SetStringArray)));
        }
        
        /// <summary>
        /// pos goes to the column's indexer unchanged; errors are wrapped as in SetLongArray.
        /// </summary>
        public void SetLongArrayItem(string id, long pos, int val)
        {
            try
            {
                ((HdmbArrayLong)_columns[id])[pos] = val;
                FireOnLockIt();
                LogDataReceived(id, CallerMemberInfo.Create(GetType(), nameof(SetLongArrayItem)));
            } 
            catch (Exception e)
            {
                throw new Exception(e.GetType() + "\n" + e.Message + ": " + id + "\n" + e.Source + "\n" + e.StackTrace);
            }
        }
        
        public void SetDoubleArrayItem(string id, long pos, double val)
        {
            ((HdmbArrayDouble)_columns[id])[pos] = val;
            FireOnLockIt();
            LogDataReceived(id, CallerMemberInfo.Create(GetType(), nameof(SetDoubleArrayItem)));
        }
        
        public void SetFloatArrayItem(string id, long pos, float val)
        {
            ((HdmbArrayFloat)_columns[id])[pos] = val;
            FireOnLockIt();
            LogDataReceived(id, CallerMemberInfo.Create(GetType(), nameof(SetFloatArrayItem)));
        }
        
        public void SetStringArrayItem(string id, long pos, string val)
        {
            ((HdmbArrayString)_columns[id])[pos] = val;
            FireOnLockIt();
            LogDataReceived(id, CallerMemberInfo.Create(GetType(), nameof(SetStringArrayItem)));
        }

        /// <summary>
        /// Returns a new array of column ids in _columns enumeration order, the same order the
        /// binary and XML writers use.
        /// </summary>
        public string[] GetColumnList()
        {
            return _columns.Keys.ToArray();
        }

        /// <summary>
        /// ToArray copies the collection, so changing the returned array never changes the column,
        /// and each call allocates a fresh array.
        /// </summary>
        public int[] GetLongArray(string id)
        {
            return ((HdmbArrayLong)_columns[id]).GetCollection().ToArray();
        }

        public double[] GetDoubleArray(string id)
        {
            return ((HdmbArrayDouble)_columns[id]).GetCollection().ToArray();
        }

        public float[] GetFloatArray(string id)
        {
            return ((HdmbArrayFloat)_columns[id]).GetCollection().ToArray();
        }

        public string[] GetStringArray(string id)
        {
            return ((HdmbArrayString)_columns[id]).GetCollection().ToArray();
        }

        /// <summary>
        /// Item getters index the column directly and, like the array getters, neither log nor call
        /// FireOnLockIt.
        /// </summary>
        public int GetLongArrayItem(string id, long pos)
        {
           return ((HdmbArrayLong)_columns[id])[pos];
        }

        public double GetDoubleArrayItem(string id, long pos)
        {
            return ((HdmbArrayDouble)_columns[id])[pos];
        }

        public float GetFloatArrayItem(string id, long pos)
        {
            return ((HdmbArrayFloat)_columns[id])[pos];
        }

        public string GetStringArrayItem(string id, long pos)
        {
            return ((HdmbArrayString)_columns[id])[pos];
        }
        #endregion

        #region Protected and internal functions
        /// <summary>
        /// Writes each column in turn with no ids or counts of its own, so the stream can only be
        /// read back by a table whose _columns holds the same columns in the same order.
        /// </summary>
        internal override void WriteToBinary(BinaryWriter writer)
        {
            foreach (var hdmbBaseArray in _columns.Values)
            {
                hdmbBaseArray.WriteToBinary(writer);
            }
        }

        /// <summary>
        /// Reads values into the columns already registered, in _columns order; structure must be
        /// loaded first and match the writer's column set and order.
        /// </summary>
        internal override void ReadFromBinary(BinaryReader reader)
        {
            foreach (var hdmbBaseArray in _columns.Values)
            {
                hdmbBaseArray.ReadFromBinary(reader);
            }

            // Assigned only after every column has read; an exception from a column leaves
            // TypeLocked untouched.
            TypeLocked = true;
        }

        internal override void WriteTypeInfo(XmlWriter writer)
        {
            // When modified is false nothing is written at all, not even an empty element.
            if (modified)
            {
                writer.WriteStartElement(ValueKeyword);

                // Always writes format version 1, so ReadTypeInfo reads back output position,
                // translations and tags along with General and the columns.
                WriteTypeInfoFormatVersion(writer, 1);
                WriteOutputPositionInfo(writer);
                WriteTranslations(writer);

                WriteTypeInfoGeneral(writer);

                // Column definitions are wrapped in a Columns element, which ReadTypeInfoSpecific
                // looks for by name.
                writer.WriteStartElement(Resources.Columns);
                WriteTypeInfoSpecific(writer);
                writer.WriteEndElement();
                WriteTypeInfoTags(writer);

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Rows and ID are written as attributes of General, the version 1 layout that
        /// ReadTypeInfoGeneral expects.
        /// </summary>
        private void WriteTypeInfoGeneral(XmlWriter writer)
        {
            writer.WriteStartElement(Resources.General);
            writer.WriteAttributeString(Resources.Rows, RowCount.ToString());
            writer.WriteAttributeString(Resources.ID, ID);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Virtual so derived tables can write their own column section; the default hands each
        /// column its turn in _columns order.
        /// </summary>
        protected virtual void WriteTypeInfoSpecific(XmlWriter writer)
        {
            foreach (var hdmbBaseArray in _columns.Values)
            {
                hdmbBaseArray.WriteTypeInfo(writer);
            }
        }


        /// <summary>
        /// Accepts only format versions 0 and 1; any other version makes this method read nothing.
        /// Version 0 carries no output position, translations or tags, so only General and the
        /// columns are read. A version 1 element written by WriteTypeInfo restores all five parts.
        /// </summary>
        internal override void ReadTypeInfo(XmlElement xmlElement)
        {
            var versionNum = ReadTypeInfoFormatVersion(xmlElement);

            if (versionNum == 0 || versionNum == 1)
            {                
                if (versionNum == 1)
                {
                    ReadOutputPositionInfo(xmlElement);
                    ReadTranslations(xmlElement);
                    ReadTypeInfoTags(xmlElement);
                }

                // General is read before the columns so that id and RowCount are set before
                // ReadTypeInfoSubElement receives the column elements.
                ReadTypeInfoGeneral(xmlElement, versionNum);               
                ReadTypeInfoSpecific(xmlElement);               
                
            }            
        }

        /// <summary>
        /// Uses the first child named General and stops there. The foreach casts every child to
        /// XmlElement, so a text or comment node among the children throws InvalidCastException.
        /// </summary>
        private void ReadTypeInfoGeneral(XmlElement xmlElement, int versionNum)
        {
            foreach (XmlElement generalNode in xmlElement.ChildNodes)
            {
                if (generalNode.Name == Resources.General)
                {
                    switch (versionNum)
                    {
                        case 0:
                            // Version 0 keeps the id as the element's text, version 1 as its ID
                            // attribute.
                            id = generalNode.InnerText;
                            break;
                        case 1:
                            id = generalNode.GetAttribute(Resources.ID);
                            break;
                    }

                    // Rows is an attribute in both versions; int.Parse throws if it is absent or
                    // not an integer. Without any General child, id and RowCount stay as they
                    // were.
                    RowCount = int.Parse(generalNode.GetAttribute(Resources.Rows));
                    break;
                }
            }          
        }

        /// <summary>
        /// Every Columns child that has children is read, and each of its column elements is passed
        /// to ReadTypeInfoSubElement. The same XmlElement cast rule as in ReadTypeInfoGeneral
        /// applies.
        /// </summary>
        protected virtual void ReadTypeInfoSpecific(XmlElement xmlElement)
        {
            foreach (XmlElement specificNode in xmlElement.ChildNodes)
            {
                if (specificNode.Name == Resources.Columns &&
                    specificNode.HasChildNodes)
                {
                    foreach (XmlElement subNode in specificNode.ChildNodes)
                    {
                        ReadTypeInfoSubElement(subNode);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a Table element with an ID attribute, then each column's values in _columns
        /// order, which ReadFromXml reads back by element name.
        /// </summary>
        internal override void WriteToXml(XmlWriter writer)
        {           
            writer.WriteStartElement(Resources.Table);
            writer.WriteAttributeString(Resources.ID, ID);

            foreach (var hdmbBaseArray in _columns.Values)
            {
                hdmbBaseArray.WriteToXml(writer);                
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Restores id and column values from a Table element. Unlike the type-info readers, it
        /// skips non-element children instead of casting them.
        /// </summary>
        internal override void ReadFromXml(XmlElement element)
        {
            id = element.GetAttribute(Resources.ID);
            
            var enumerator = element.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current is XmlElement)
                {
                    var childElement = enumerator.Current as XmlElement;

                    // A child without an ID attribute is loaded under an empty id.
                    var elementId = childElement.HasAttribute(Resources.ID) ?
                        childElement.GetAttribute(Resources.ID) :
                        string.Empty;


                    // Dispatches on the child's element name; unrecognised names are ignored.
                    if (childElement.Name == Resources.DoubleArray)
                    {
                        AddDoubleColomnFromXml(elementId, childElement);
                    }
                    else if (childElement.Name == Resources.FloatArray)
                    {
                        AddFloatColomnFromXml(elementId, childElement);
                    }
                    else if (childElement.Name == Resources.LongArray)
                    {
                        AddLongColomnFromXml(elementId, childElement);
                    }
                    else if (childElement.Name == Resources.StringArray)
                    {
                        AddStringColomnFromXml(elementId, childElement);
                    }

                }
            }

            TypeLocked = true;

        }


        
        /// <summary>
        /// Fills a temporary double column sized to RowCount from the element, registers a column
        /// under the id and unit read, then copies the values in through SetDoubleArray, which also
        /// calls FireOnLockIt and logs.
        /// </summary>
        private void AddDoubleColomnFromXml(string elementId, XmlElement xmlElement)
        {
            var col = new HdmbArrayDouble(elementId, RowCount);
           //Just for run-time injection of UnityContainter
            UnityContainer?.BuildUp(col);
            col.ReadFromXml(xmlElement);          
            
            RegisterDoubleColumn(col.ID, col.Unit);
            SetDoubleArray(col.ID,col.GetCollection().ToArray());
        }


        /// <summary>
        /// No column is registered here: SetFloatArray casts _columns[col.ID], so a float column
        /// with that id must already exist from the type info.
        /// </summary>
        private void AddFloatColomnFromXml(string elementId, XmlElement xmlElement)
        {
            var col = new HdmbArrayFloat(elementId, RowCount);
            //Just for run-time injection of UnityContainter
            UnityContainer?.BuildUp(col);
            col.ReadFromXml(xmlElement);
            SetFloatArray(col.ID, col.GetCollection().ToArray());
        }

        
        /// <summary>
        /// As with floats, a long column under col.ID must already exist, since SetLongArray looks
        /// it up and casts it.
        /// </summary>
        private void AddLongColomnFromXml(string elementId, XmlElement xmlElement)
        {
            var col = new HdmbArrayLong(elementId, RowCount);
            //Just for run-time injection of UnityContainter
            UnityContainer?.BuildUp(col);
            col.ReadFromXml(xmlElement);
            SetLongArray(col.ID, col.GetCollection().ToArray());
        }

        private void AddStringColomnFromXml(string elementId, XmlElement xmlElement)
        {
            // The existing entry supplies the string length for the temporary array, so a string
            // column under elementId must already be registered; a missing or non-string entry
            // fails here.
            var oldStringArr = (HdmbArrayString)_columns[elementId];
            var stringArr = new HdmbArrayString(elementId, RowCount, oldStringArr.StringLength);
            //Just for run-time injection of UnityContainter
            UnityContainer?.BuildUp(stringArr);
            stringArr.ReadFromXml(xmlElement);
            SetStringArray(stringArr.ID, stringArr.GetCollection().ToArray());
        }

        /// <summary>
        /// Returns object to match the base signature; the copy comes from the protected copy
        /// constructor.
        /// </summary>
        public override object Clone()
        {
            HdmbTable table = new HdmbTable(this);

           //Just for run-time injection of UnityContainter
            UnityContainer?.BuildUp(table);
            return table;
        }

        /// <summary>
        /// The debug message is formatted only when a logger exists and debug is enabled, so
        /// setters pay no formatting cost otherwise. The format resource receives the column id.
        /// </summary>
        private void LogDataReceived(string id,CallerMemberInfo callerMemberInfo)
        {
            if (Logger != null && 
                Logger.IsEnabled( LogLevel.Debug))
            {
                Logger?.Debug(callerMemberInfo,
                     string.Format(Resources.LogReceivedTypeValues,
                    id));
            }
        }

        /// <summary>
        /// Static counterpart of LogDataReceived. It takes the logger as a parameter and formats
        /// the returned-values message under the same debug check.
        /// </summary>
        protected static void LogDataReturned(string id, ILogger logger, CallerMemberInfo callerMemberInfo)
        {
            if (logger != null && logger.IsEnabled(LogLevel.Debug))
            {
                logger.Debug(callerMemberInfo,
                    string.Format(Resources.LogReturnedTypeValues,
                        id));
            }
        }

        #endregion

        internal override void SetValue(int iteration)
        {
        }

}
}
