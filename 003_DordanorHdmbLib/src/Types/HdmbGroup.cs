/*
 * Keeps a named set of typed child items (scalars, arrays, tables, table arrays and nested groups)
 * in one dictionary keyed by child ID, and drives every serialization pass by walking that
 * dictionary. The Register methods create a child, give it the shared multilingual dictionary, add
 * it through AddInfo, set its unit if it has one, run Unity build-up and log it. The Set and Get
 * methods find a child by ID and cast it to the concrete type they expect. The type description
 * goes to XML through WriteTypeInfo and comes back through ReadTypeInfo or UpdateFromXml, while
 * values go through the binary and value-XML methods. The OnModified and OnLockIt events carry
 * change notices between a group and the sub-groups and tables it hands out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Dordanor.Diagnostics;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Exceptions;
using Dordanor.HdmbLib.Interfaces;
using Dordanor.Translation;
using Dordanor.HdmbLib.Properties;
using Unity;
using Unity.Resolution;

namespace Dordanor.HdmbLib.Types
{
    [HdmbLegacyType("DORDANOR.HDMBLib.HDMBGroup")]
    [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBGroup")]
    public class HdmbGroup : HdmbBaseType, IHdmbValueGroup
    {
        /// <summary>
        /// Handed to every child created by the Register methods; the XML constructor does not set
        /// it, so for a group read from XML it stays null because the field is readonly.
        /// </summary>
        private readonly IMultilingualDictionary _multilingualDictionary;
        /// <summary>
        /// Name of the wrapper element that holds the child descriptions in type-info format
        /// version 1.
        /// </summary>
        private const string KeywordElementValues = "GroupValues";
        /// <summary>
        /// Raised by AddInfo when a child is added to a group not yet marked modified; GetSubGroup
        /// links the parent's and child's handlers through this event.
        /// </summary>
        public event ModifiedHandler OnModified;

        /// <summary>
        /// Child items keyed by their ID, so IDs must be unique within one group; every lookup by
        /// an unknown ID throws KeyNotFoundException unless a method checks first.
        /// </summary>
        protected internal Dictionary<string, HdmbBaseType> types = new Dictionary<string, HdmbBaseType>();

        protected HdmbGroup() { }

        /// <summary>
        /// Used by RegisterSubGroup; the dictionary is stored and also passed on through
        /// SetMultiLingualDictionary.
        /// </summary>
        internal HdmbGroup(string id, IMultilingualDictionary multilingualDictionary) : 
            base(id)
        {
            _multilingualDictionary = multilingualDictionary;
            SetMultiLingualDictionary(_multilingualDictionary);
        }

        /// <summary>
        /// The type description is read as soon as the base has read its part, so the group is
        /// complete before CreateTypeFromXmlElement runs build-up on it.
        /// </summary>
        internal HdmbGroup(XmlElement xmlElement) : base(xmlElement)
        {
            ReadTypeInfo(xmlElement);
        }

        /// <summary>
        /// Deep copy: each child is cloned into a new dictionary under its own ID, so later changes
        /// to the copy do not reach the source children. The OnModified and OnLockIt handlers are
        /// not copied here.
        /// </summary>
        protected HdmbGroup(HdmbGroup g) : base(g)
        {
            _multilingualDictionary = g._multilingualDictionary;
            foreach (HdmbBaseType item in g.types.Values)
            {
                types.Add(item.ID, (HdmbBaseType)item.Clone());
            }
        }

        /// <summary>
        /// Added as an OnModified handler by GetSubGroup, so a change notice raised anywhere in the
        /// linked chain also marks this group as modified.
        /// </summary>
        internal virtual void ChangeModifyState()
        {
            Modified = true;
        }

        /// <summary>
        /// Sum of the children's sizes, so an empty group has size 0; for example, children of size
        /// 4 and 8 give 12, and nested groups add their own sums.
        /// </summary>
        public override int Size
        {
            get { return types.Values.Sum(item => item.Size);}
        }


        /// <summary>
        /// The binary form has no header or ID of its own, only each child's data one after the
        /// other in the dictionary's enumeration order.
        /// </summary>
        internal override void WriteToBinary(BinaryWriter writer)
        {
            foreach (HdmbBaseType hdmbType in types.Values)
                hdmbType.WriteToBinary(writer);

        }

        /// <summary>
        /// Reads in the same enumeration order WriteToBinary uses, so the bytes line up only when
        /// this group holds the same children, enumerated the same way, as the group that wrote
        /// them.
        /// </summary>
        internal override void ReadFromBinary(BinaryReader reader)
        {
            foreach (HdmbBaseType hdmbType in types.Values)
                hdmbType.ReadFromBinary(reader);
        }

        /// <summary>
        /// Used as the element name when writing type info, and UpdateNodesFromXml also uses it to
        /// tell nested groups apart from value elements.
        /// </summary>
        public override string ValueKeyword
        {
            get { return Resources.Group; }
        }

        /// <summary>
        /// Writes the version 1 layout that ReadTypeInfo reads in its case 1.
        /// </summary>
        internal override void WriteTypeInfo(XmlWriter writer)
        {
            // An unmodified group writes nothing at all, not even its own element; AddInfo,
            // SetUnit and UpdateFromXml set the flags that make the description get written.
            if (!modified)
                return;

            writer.WriteStartElement(ValueKeyword);
            writer.WriteAttributeString(Resources.ID, id);
            // Children go inside the GroupValues wrapper written below, which marks the layout as
            // version 1 rather than the flat version 0.
            WriteTypeInfoFormatVersion(writer, 1);
            WriteOutputPositionInfo(writer);
            WriteTranslations(writer);
            WriteTypeInfoValues(writer);
            WriteTypeInfoTags(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each child writes its own description; a child sub-group writes nothing while it is
        /// unmodified, because of the check at the top of WriteTypeInfo.
        /// </summary>
        private void WriteTypeInfoValues(XmlWriter writer)
        {
            writer.WriteStartElement(KeywordElementValues);
            foreach (HdmbBaseType hdmbType in types.Values)
                hdmbType.WriteTypeInfo(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Every element inside the first GroupValues child becomes a new child through
        /// ReadTypeInfoSubElement, while non-element nodes such as text or comments are skipped.
        /// </summary>
        private void ReadTypeInfoValues(XmlElement xmlElement)
        {
            foreach (XmlElement element in xmlElement.ChildNodes)
            {
                if (element.Name != KeywordElementValues)
                    continue;
                foreach (var childNode in element)
                {
                    var childElement = childNode as XmlElement;
                    if (childElement != null)
                        ReadTypeInfoSubElement(childElement);
                }
                // Only the first GroupValues element is read; any later ones are ignored.
                break;
            }
        }

        /// <summary>
        /// Reads the type description written by WriteTypeInfo and adds the children it describes
        /// to this group; for any format version other than 0 or 1, only the ID and translations
        /// are read.
        /// </summary>
        internal override void ReadTypeInfo(XmlElement xmlElement)
        {
            int formatVersion = ReadTypeInfoFormatVersion(xmlElement);
            id = xmlElement.GetAttribute(Resources.ID);
            ReadTranslations(xmlElement);
            switch (formatVersion)
            {
                // Version 0 has no wrapper, so every direct child element of the group element is
                // created as a child item.
                case 0:
                    foreach (var childNode in xmlElement)
                    {
                        var childElement = childNode as XmlElement;
                        if (childElement != null)
                            ReadTypeInfoSubElement(childElement);
                    }
                    break;
                // Version 1 keeps the children under GroupValues and also stores output position
                // info and tags.
                case 1:
                    ReadTypeInfoValues(xmlElement);
                    ReadOutputPositionInfo(xmlElement);
                    ReadTypeInfoTags(xmlElement);
                    break;
            }
        }

        /// <summary>
        /// Merges an XML type description into a group that already exists instead of building a
        /// new one: matching IDs are replaced or updated in place, and new IDs are added.
        /// </summary>
        internal void UpdateFromXml(XmlElement xmlElement)
        {
            int formatVersion = ReadTypeInfoFormatVersion(xmlElement);
            // Marking the group modified makes WriteTypeInfo write the merged result later.
            modified = true;
            switch (formatVersion)
            {
                case 0:
                    UpdateNodesFromXml(xmlElement);
                    break;
                case 1:
                    // GetElementsByTagName searches all descendants in document order, and nested
                    // groups sit inside this group's GroupValues element, so the first match is
                    // this group's own wrapper.
                    var valueNodes = xmlElement.GetElementsByTagName(KeywordElementValues);
                    if (valueNodes.Count > 0)
                        UpdateNodesFromXml(valueNodes[0] as XmlElement);
                    break;
            }
        }

        /// <summary>
        /// Each element named like a group is merged recursively as a sub-group, and any other
        /// element is handled as a value item.
        /// </summary>
        private void UpdateNodesFromXml(XmlElement xmlElement)
        {
            foreach (XmlElement element in xmlElement.ChildNodes)
            {
                if (element.Name == ValueKeyword)
                    ProcessGroupExtension(element);
                else
                    ProcessValuesExtension(element);
            }

        }

        /// <summary>
        /// A value whose ID already exists is replaced by a new instance built from the element,
        /// which drops the old instance's state; an unknown ID is added as a new child.
        /// </summary>
        private void ProcessValuesExtension(XmlElement valueElem)
        {
            // The element's inner text is used as the ID to match against existing children.
            var idValue = valueElem.InnerText;
            if (DoesIDExist(idValue))
            {
                HdmbBaseType newType = CreateTypeFromXmlElement(valueElem, UnityContainer);
                // The replacement must have exactly the same runtime type as the existing child;
                // otherwise HdmbException with Resources.InvalidID is thrown and nothing is
                // replaced.
                if (types[idValue].GetType() != newType.GetType()) 
                    throw new HdmbException(Resources.InvalidID);

                types[idValue] = newType;
            }
            else
                ReadTypeInfoSubElement(valueElem);
        }

        /// <summary>
        /// Existing sub-groups are merged recursively through UpdateFromXml, while a new ID gets a
        /// registered, empty sub-group that then reads the full description.
        /// </summary>
        private void ProcessGroupExtension(XmlElement groupElement)
        {
            var idValue = groupElement.Attributes[Resources.ID].Value;
            if (DoesIDExist(idValue))
            {
                // Going through GetSubGroup also links the parent's and child's OnModified
                // handlers as a side effect.
                var group = GetSubGroup(idValue) as HdmbGroup;
                if (group == null)
                    throw new HdmbException(Resources.InvalidID);
                group.UpdateFromXml(groupElement);
            }
            else
            {
                // RegisterSubGroup gives the new group the shared multilingual dictionary, which
                // it would not get if built through the XML constructor.
                var newGroup = RegisterSubGroup(idValue);
                (newGroup as HdmbGroup).ReadTypeInfo(groupElement);
            }

        }


        /// <summary>
        /// Adds through AddInfo, so the new child is marked modified and an existing ID causes
        /// Dictionary.Add to throw.
        /// </summary>
        private void ReadTypeInfoSubElement(XmlElement xmlElement)
        {
            AddInfo(CreateTypeFromXmlElement(xmlElement, UnityContainer));
        }

        /// <summary>
        /// Maps the element name to a child type through HdmbTypes; each concrete class then reads
        /// its own details from the element. When the container is null, build-up is skipped.
        /// </summary>
        private static HdmbBaseType CreateTypeFromXmlElement(XmlElement xmlElement, IUnityContainer unityContainer)
        {
            HdmbBaseType hdmbType = null;
            // Any enum value not listed below leaves hdmbType null.
            switch (EnumParser.Parse<HdmbTypes>(xmlElement.Name))
            {
                case HdmbTypes.Group:
                    hdmbType = new HdmbGroup(xmlElement);
                    break;
                case HdmbTypes.LongValue:
                    hdmbType = new HdmbTypeLong(xmlElement);
                    break;
                case HdmbTypes.BoolValue:
                    hdmbType = new HdmbTypeBool(xmlElement);
                    break;
                case HdmbTypes.DoubleValue:
                    hdmbType = new HdmbTypeDouble(xmlElement);
                    break;
                case HdmbTypes.FloatValue:
                    hdmbType = new HdmbTypeFloat(xmlElement);
                    break;
                case HdmbTypes.DateValue:
                    hdmbType = new HdmbTypeDate(xmlElement);
                    break;
                case HdmbTypes.StringValue:
                    hdmbType = new HdmbTypeString(xmlElement);
                    break;
                case HdmbTypes.LongArray:
                    hdmbType = new HdmbArrayLong(xmlElement);
                    break;
                case HdmbTypes.DoubleArray:
                    hdmbType = new HdmbArrayDouble(xmlElement);
                    break;
                case HdmbTypes.FloatArray:
                    hdmbType = new HdmbArrayFloat(xmlElement);
                    break;
                case HdmbTypes.StringArray:
                    hdmbType = new HdmbArrayString(xmlElement);
                    break;
                case HdmbTypes.Table:
                    hdmbType = new HdmbTable(xmlElement);
                    break;
                case HdmbTypes.TableArray:
                    hdmbType = new HdmbTableArray(xmlElement);
                    break;
            }

            // deserialized object has to be complete before building up gets called 
            unityContainer?.BuildUp(hdmbType);
            return hdmbType;
        }

        /// <summary>
        /// Marks the child so that its type info is written, then stores it under its ID. A
        /// duplicate ID makes Dictionary.Add throw ArgumentException before the child is stored or
        /// any notice is raised.
        /// </summary>
        private void AddInfo(HdmbBaseType type)
        {
            // new Info added => Information has to be written to XML

            type.Modified = true;
            
            types.Add(type.ID, type);
            // The notice goes out only while this group is not yet marked modified, so a group
            // that is already modified raises no further notice here.
            if (!Modified)
            {
                FireOnModified();
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void FireOnModified()
        {
            if (OnModified != null)
            {
                OnModified();
            }
        }




        /// <summary>
        /// Returns the runtime type of the child, which callers can use to choose the matching
        /// typed Get or Set method.
        /// </summary>
        public Type GetTypeByID(string id)
        {
            return types[id].GetType();
        }

        public HdmbBaseType GetChildByID(string id)
        {
            return types[id];
        }

        public string[] GetItemList()
        {
            return types.Keys.ToArray();
        }

        /// <summary>
        /// Unit-bearing register methods call SetUnit after AddInfo because SetUnit looks the child
        /// up in the dictionary by ID; calling it before the child is added would throw.
        /// </summary>
        public IHdmbBaseType RegisterLongValue(string id, string unit)
        {
            HdmbBaseType hdmbType = new HdmbTypeLong(id);
            hdmbType.SetMultiLingualDictionary(_multilingualDictionary);
            AddInfo(hdmbType);
            // A null unit is passed through to the child as it is; the child is marked modified
            // again.
            SetUnit(id, unit);

            // build up must be at the end, reason is that building up calls dependency injection which checks for something
            UnityContainer?.BuildUp(hdmbType);

            LogTypeRegistered(id, Resources.LongValue, CallerMemberInfo.Create(GetType()));

            return hdmbType;
        }

        public IHdmbBaseType RegisterBoolValue(string id)
        {
            HdmbBaseType hdmbType = new HdmbTypeBool(id);
            hdmbType.SetMultiLingualDictionary(_multilingualDictionary);
            AddInfo(hdmbType);
            // build up must be at the end, reason is that building up calls dependency injection which checks for something
            UnityContainer?.BuildUp(hdmbType);

            LogTypeRegistered(id, Resources.BoolValue, CallerMemberInfo.Create(GetType()));

            return hdmbType;
        }

        public IHdmbBaseType RegisterDoubleValue(string id, string unit)
        {
            HdmbBaseType hdmbType = new HdmbTypeDouble(id);
            hdmbType.SetMultiLingualDictionary(_multilingualDictionary);
            AddInfo(hdmbType);
            SetUnit(id, unit);
            // build up must be at the end, reason is that building up calls dependency injection which checks for something
            UnityContainer?.BuildUp(hdmbType);

            LogTypeRegistered(id, Resources.DoubleValue, CallerMemberInfo.Create(GetType()));

            return hdmbType;
        }

        public IHdmbBaseType RegisterFloatValue(string id, string unit)
        {
            HdmbBaseType hdmbType = new HdmbTypeFloat(id);
            hdmbType.SetMultiLingualDictionary(_multilingualDictionary);
            AddInfo(hdmbType);
            SetUnit(id, unit);
            // build up must be at the end, reason is that building up calls dependency injection which checks for something
            UnityContainer?.BuildUp(hdmbType);

            LogTypeRegistered(id, Resources.FloatValue, CallerMemberInfo.Create(GetType()));

            return hdmbType;
        }

        public IHdmbBaseType RegisterDateValue(string id)
        {
            HdmbBaseType hdmbType = new HdmbTypeDate(id);
            hdmbType.SetMultiLingualDictionary(_multilingualDictionary);
            AddInfo(hdmbType);
            // build up must be at the end, reason is that building up calls dependency injection which checks for something
            UnityContainer?.BuildUp(hdmbType);

            LogTypeRegistered(id, Resources.DateValue, CallerMemberInfo.Create(GetType()));

            return hdmbType;
        }
        public IHdmbBaseType RegisterStringValue(string id, int length)
        {
            HdmbBaseType hdmbType = new HdmbTypeString(id, length);
            hdmbType.SetMultiLingualDictionary(_multilingualDictionary);
            AddInfo(hdmbType);
            // build up must be at the end, reason is that building up calls dependency injection which checks for something
            UnityContainer?.BuildUp(hdmbType);

            LogTypeRegistered(id, Resources.StringValue, CallerMemberInfo.Create(GetType()));

            return hdmbType;
        }

        public IHdmbArray RegisterLongArray(string id, int length, string unit)
        {
            HdmbArrayLong hdmbType = new HdmbArrayLong(id, length);
            hdmbType.SetMultiLingualDictionary(_multilingualDictionary);
            AddInfo(hdmbType);
            // Here build-up runs before SetUnit, unlike the other unit-bearing register methods.
            UnityContainer?.BuildUp(hdmbType);
            SetUnit(id, unit);

            LogTypeRegistered(id, Resources.LongArray, CallerMemberInfo.Create(GetType()));

            return hdmbType;
        }

        public IHdmbArray RegisterDoubleArray(string id, int length, string unit)
        {
            HdmbArrayDouble hdmbType = new HdmbArrayDouble(id, length);
            hdmbType.SetMultiLingualDictionary(_multilingualDictionary);
            AddInfo(hdmbType);
            SetUnit(id, unit);
            // build up must be at the end, reason is that building up calls dependency injection which checks for something
            UnityContainer?.BuildUp(hdmbType);

            LogTypeRegistered(id, Resources.DoubleArray, CallerMemberInfo.Create(GetType()));

            return hdmbType;
        }

        public IHdmbArray RegisterFloatArray(string id, int length, string unit)
        {
            HdmbArrayFloat hdmbType = new HdmbArrayFloat(id, length);
            hdmbType.SetMultiLingualDictionary(_multilingualDictionary);
            AddInfo(hdmbType);
            SetUnit(id, unit);
            // build up must be at the end, reason is that building up calls dependency injection which checks for something
            UnityContainer?.BuildUp(hdmbType);

            LogTypeRegistered(id, Resources.FloatArray, CallerMemberInfo.Create(GetType()));

            return hdmbType;
        }

        public IHdmbArray RegisterStringArray(string id, int length, int stringLength)
        {
            HdmbArrayString hdmbType = new HdmbArrayString(id, length, stringLength);
            hdmbType.SetMultiLingualDictionary(_multilingualDictionary);
            AddInfo(hdmbType);
            // build up must be at the end, reason is that building up calls dependency injection which checks for something
            UnityContainer?.BuildUp(hdmbType);

            LogTypeRegistered(id, Resources.StringArray, CallerMemberInfo.Create(GetType()));

            return hdmbType;
        }

        public IHdmbTable RegisterTable(string id, int rows)
        {
            HdmbTable hdmbType = new HdmbTable(id, rows);
            hdmbType.SetMultiLingualDictionary(_multilingualDictionary);
            AddInfo(hdmbType);
            // build up must be at the end, reason is that building up calls dependency injection which checks for something
            UnityContainer?.BuildUp(hdmbType);

            LogTypeRegistered(id, Resources.Table, CallerMemberInfo.Create(GetType()));

            return hdmbType;
        }

        /// <summary>
        /// No separate SetMultiLingualDictionary call is needed because the constructor already
        /// passes the dictionary on.
        /// </summary>
        public IHdmbGroup RegisterSubGroup(string id)
        {
            HdmbGroup hdmbType = new HdmbGroup(id, _multilingualDictionary);
            AddInfo(hdmbType);
            // build up must be at the end, reason is that building up calls dependency injection which checks for something
            UnityContainer?.BuildUp(hdmbType);

            LogTypeRegistered(id, Resources.Group, CallerMemberInfo.Create(GetType()));

            return hdmbType;
        }

        /// <summary>
        /// The array itself is what gets stored in the group, but callers get its stem table, the
        /// table that defines the rows.
        /// </summary>
        public IHdmbTableArray RegisterTableArray(string id, int count, int tableRowCount)
        {
            HdmbTableArray hdmbType = new HdmbTableArray(id, count, tableRowCount);
            hdmbType.SetMultiLingualDictionary(_multilingualDictionary);
            AddInfo(hdmbType);
            // build up must be at the end, reason is that building up calls dependency injection which checks for something
            UnityContainer?.BuildUp(hdmbType);

            LogTypeRegistered(id, Resources.TableArray, CallerMemberInfo.Create(GetType()));

            return hdmbType.StemTable;
        }

        /// <summary>
        /// Unlike GetTable, a missing ID is checked up front and reported as ArgumentException.
        /// </summary>
        public IHdmbValueTableArray GetTableArray(string id)
        {
            LogDataReturned(id, Logger, CallerMemberInfo.Create(GetType()));
            if (!types.ContainsKey(id))
                throw new ArgumentException("id");
            HdmbTableArray t = (HdmbTableArray)types[id];

            // Subscribes this group's current OnLockIt handler list to the stem table, and only
            // once; handlers added to this group later do not reach the table. If this group has
            // no handlers yet, nothing is attached, and a later call tries again.
            if (!t.StemTable.IsLockItConnected())
                t.StemTable.OnLockIt += OnLockIt;
            return t;
        }

        /// <summary>
        /// Every call adds another ChangeModifyState of this group to its own OnModified, then
        /// replaces the child's handlers with that combined list plus the child's own
        /// ChangeModifyState. After one call, the child raising OnModified runs the parent's
        /// handlers, marks the parent modified and marks itself modified.
        /// </summary>
        public IHdmbGroup GetSubGroup(string id)
        {
            HdmbGroup subGrp = (HdmbGroup)types[id];

            OnModified += new ModifiedHandler(ChangeModifyState);
            // Assigning instead of adding drops any handlers the child had before, including those
            // from an earlier GetSubGroup call.
            subGrp.OnModified = OnModified;

            subGrp.OnModified += new ModifiedHandler(subGrp.ChangeModifyState);

            return subGrp;
        }

        private void BuildUp(HdmbBaseType hdmbType)
        {
            UnityContainer?.BuildUp(hdmbType);
            AddInfo(hdmbType);
            hdmbType.SetMultiLingualDictionary(_multilingualDictionary);
        }

        /// <summary>
        /// The child must implement IHdmbBaseTypeValue, or the cast throws; setting a unit also
        /// marks the child modified so that the unit gets written.
        /// </summary>
        private void SetUnit(string id, string unit)
        {
            ((IHdmbBaseTypeValue)types[id]).Unit = unit;
            types[id].Modified = true;
        }

        /// <summary>
        /// Each setter casts the child to the exact class it expects, so an unknown ID throws
        /// KeyNotFoundException and a wrong kind throws InvalidCastException before any OnLockIt
        /// notice is raised.
        /// </summary>
        public void SetLongValue(string id, int val)
        {
            ((HdmbTypeLong)types[id]).Val = val;
            FireOnLockIt();
            LogDataReceived(id, Logger, CallerMemberInfo.Create(GetType()));
        }

        public void SetBoolValue(string id, bool val)
        {
            ((HdmbTypeBool)types[id]).Val = val;
            FireOnLockIt();
            LogDataReceived(id, Logger, CallerMemberInfo.Create(GetType()));
        }


        public void SetDoubleValue(string id, double val)
        {
            ((HdmbTypeDouble)types[id]).Val = val;
            FireOnLockIt();
            LogDataReceived(id + " " + val, Logger, CallerMemberInfo.Create(GetType()));
        }

        public void SetFloatValue(string id, float val)
        {
            ((HdmbTypeFloat)types[id]).Val = val;
            FireOnLockIt();
            LogDataReceived(id + " " + val, Logger, CallerMemberInfo.Create(GetType()));
        }

        public void SetDateValue(string id, DateTime val)
        {
            ((HdmbTypeDate)types[id]).Val = val;
            FireOnLockIt();
        }

        public void SetStringValue(string id, string val)
        {
            ((HdmbTypeString)types[id]).Val = val;
            FireOnLockIt();
        }

        public void SetLongArray(string id, int[] val)
        {
            ((HdmbArrayLong)types[id]).Val = val;
            FireOnLockIt();
        }


        public void SetDoubleArray(string id, double[] val)
        {
            ((HdmbArrayDouble)types[id]).Val = val;
            FireOnLockIt();
        }

        public void SetFloatArray(string id, float[] val)
        {
            ((HdmbArrayFloat)types[id]).Val = val;
            FireOnLockIt();
        }

        public void SetStringArray(string id, string[] val)
        {
            ((HdmbArrayString)types[id]).Val = val;
            FireOnLockIt();
        }

        public void SetLongArrayItem(string id, long pos, int val)
        {
            ((HdmbArrayLong)types[id])[pos] = val;
            FireOnLockIt();
            LogDataReceived(id, Logger, CallerMemberInfo.Create(GetType()));
        }

        /// <summary>
        /// Only this item setter checks the ID up front, turning a missing ID into
        /// ArgumentException instead of KeyNotFoundException.
        /// </summary>
        public void SetDoubleArrayItem(string id, long pos, double val)
        {
            if (!types.ContainsKey(id))
                throw new ArgumentException("id");

            ((HdmbArrayDouble)types[id])[pos] = val;
            FireOnLockIt();
            LogDataReceived(id, Logger, CallerMemberInfo.Create(GetType()));
        }

        public void SetFloatArrayItem(string id, long pos, float val)
        {
            ((HdmbArrayFloat)types[id])[pos] = val;
            FireOnLockIt();
            LogDataReceived(id, Logger, CallerMemberInfo.Create(GetType()));
        }

        public void SetStringArrayItem(string id, long pos, string Val)
        {
            ((HdmbArrayString)types[id])[pos] = Val;
            FireOnLockIt();
        }


        public string GetUnit(string id)
        {
            return ((IHdmbBaseTypeValue)types[id]).Unit;
        }

       
        public IHdmbValueTable GetTable(string id)
        {
            LogDataReturned(id, Logger, CallerMemberInfo.Create(GetType()));
            HdmbTable t = (HdmbTable)types[id];
            if (!t.IsLockItConnected())
                t.OnLockIt += OnLockIt;

            return t;
        }

        public int GetLongValue(string id)
        {
            return ((HdmbTypeLong)types[id]).Val;
        }
        public bool GetBoolValue(string id)
        {
            return ((HdmbTypeBool)types[id]).Val;
        }
        public double GetDoubleValue(string id)
        {
            return ((HdmbTypeDouble)types[id]).Val;
        }
        public float GetFloatValue(string id)
        {
            return ((HdmbTypeFloat)types[id]).Val;
        }
       
        public DateTime GetDateValue(string id)
        {
            return ((HdmbTypeDate)types[id]).Val;
        }            
        public string GetStringValue(string id)
        {
            return ((HdmbTypeString)types[id]).Val;
        }
        
        /// <summary>
        /// The array getters return a fresh array from ToArray, so changing the returned array does
        /// not change the stored values.
        /// </summary>
        public int[] GetLongArray(string id)
        {
            int[] ret = ((HdmbArrayLong)types[id]).GetCollection().ToArray();
            LogDataReturned(id, Logger, CallerMemberInfo.Create(GetType()));
            return (ret);
        }
        public double[] GetDoubleArray(string id)
        {
            return (((HdmbArrayDouble)types[id]).GetCollection().ToArray());
        }
        public float[] GetFloatArray(string id)
        {
            return (((HdmbArrayFloat)types[id]).GetCollection().ToArray());
        }
        
        public string[] GetStringArray(string id)
        {
            return (((HdmbArrayString)types[id]).GetCollection().ToArray());
        }

        public int GetLongArrayItem(string id, long pos)
        {
            return ((HdmbArrayLong)types[id])[pos];
        }
        public double GetDoubleArrayItem(string id, long pos)
        {
            return ((HdmbArrayDouble)types[id])[pos];
        }
        public float GetFloatArrayItem(string id, long pos)
        {
            return ((HdmbArrayFloat)types[id])[pos];
        }
        
        public string GetStringArrayItem(string id, long pos)
        {
            return ((HdmbArrayString)types[id])[pos];
        }

        /// <summary>
        /// The copy is built up through the container after it is fully constructed, and its
        /// children are deep copies made by the copy constructor.
        /// </summary>
        public override object Clone()
        {
            HdmbGroup grp = new HdmbGroup(this);
            UnityContainer?.BuildUp(grp);
            return grp;
        }

        public bool DoesIDExist(string id)
        {
            return types.ContainsKey(id);
        }

        /// <summary>
        /// The value-side view of a sub-group links lock notices instead of modify notices, and
        /// logs only when debug logging is on.
        /// </summary>
        IHdmbValueGroup IHdmbValueGroup.GetSubGroup(string id)
        {
            if (Logger != null && Logger.IsEnabled(LogLevel.Debug))
                Logger?.Debug(CallerMemberInfo.Create(GetType()), string.Format(Resources.LogReturnedTypeValues, id));
            HdmbGroup subGrp = (HdmbGroup)types[id];
            // Links this group's current OnLockIt handler list only when the child has none yet,
            // so repeated calls do not stack up duplicate handlers.
            if (subGrp.OnLockIt == null)
                subGrp.OnLockIt += OnLockIt;
            return subGrp;
        }

        /// <summary>
        /// Raised after every successful Set call and passed on to sub-groups, tables and table
        /// arrays handed out by the value-side getters.
        /// </summary>
        public event LockItHandler OnLockIt;

        private void FireOnLockIt()
        {
            if (OnLockIt != null)
            {
                OnLockIt();
            }
        }

        /// <summary>
        /// Writes values rather than type info, with no modified check, so every child is written
        /// each time.
        /// </summary>
        internal override void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement(Resources.Group);
            writer.WriteAttributeString(Resources.ID, id);
            foreach (HdmbBaseType item in types.Values)
            {
                item.WriteToXml(writer);
            }
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// Reads back what <see cref="WriteToXml"/> writes; children are matched by their ID.
        /// </summary>
        internal override void ReadFromXml(XmlElement xmlElement)
        {
            id = xmlElement.GetAttribute(Resources.ID);
            foreach (XmlElement item in xmlElement.ChildNodes)
            {
                // Each child element must carry the ID of a child already present in this group;
                // an unknown ID throws KeyNotFoundException.
                types[item.GetAttribute(Resources.ID)].ReadFromXml(item);
            }
        }

        /// <summary>
        /// The message is formatted only when debug logging is on; it includes both this group's ID
        /// and the new child's ID.
        /// </summary>
        private void LogTypeRegistered(string id, string message, CallerMemberInfo callerMemberInfo)
        {
            if (Logger != null && Logger.IsEnabled(LogLevel.Debug))
                Logger.Debug(callerMemberInfo, string.Format(Resources.LogRegisteredType, new object[] { ID, id, message }));
        }

        private static void LogDataReceived(string id, ILogger logger, CallerMemberInfo callerMemberInfo)
        {
            if (logger != null && logger.IsEnabled(LogLevel.Debug))
                logger.Debug(callerMemberInfo, string.Format(Resources.LogReceivedTypeValues, id));
        }

        private static void LogDataReturned(string id, ILogger logger, CallerMemberInfo callerMemberInfo)
        {
            if (logger != null && logger.IsEnabled(LogLevel.Debug))
                logger.Debug(callerMemberInfo, string.Format(Resources.LogReturnedTypeValues, id));
        }

        internal bool IsLockItConnected()
        {
            return OnLockIt != null;
        }

        /// <summary>
        /// Passes the iteration on to every child, so nested groups reach the whole tree.
        /// </summary>
        internal override void SetValue(int iteration)
        {
            foreach (var key in types.Keys)
            {
                types[key].SetValue(iteration);
            }
        }

        /// <summary>
        /// Frees every child and then drops the dictionary; after this call any member that reads
        /// the children throws NullReferenceException, so the group must not be used again.
        /// </summary>
        internal override void FreeMemory()
        {
            base.FreeMemory();
            foreach (var value in types.Values)
            {
                value.FreeMemory();
            }
            types.Clear();
            types = null;
        }
    }
}
