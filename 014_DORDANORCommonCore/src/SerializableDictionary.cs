/*
 * Dictionary that round-trips through both XmlSerializer (IXmlSerializable) and runtime
 * serialization (ISerializable). In XML, each entry is an Item element holding a Key and a Value
 * element. Each of these carries a Type attribute with the runtime type's full name and wraps that
 * object as XmlSerializer writes it. On reading, the Type attribute is resolved to a type, checked
 * against TKey or TValue, and used to deserialize the content. The runtime form stores an
 * ItemCount followed by entries named Item0 to ItemN-1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DORDANOR.Common.Core
{
  [Serializable]
  public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable, ISerializable
  {

    #region Constructors and Destructors

    public SerializableDictionary()
    {
    }

    public SerializableDictionary(IDictionary<TKey, TValue> dictionary)
      : base(dictionary)
    {
    }

    public SerializableDictionary(IEqualityComparer<TKey> comparer)
      : base(comparer)
    {
    }

    public SerializableDictionary(int capacity)
      : base(capacity)
    {
    }

    public SerializableDictionary(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer)
      : base(dictionary, comparer)
    {
    }

    public SerializableDictionary(int capacity, IEqualityComparer<TKey> comparer)
      : base(capacity, comparer)
    {
    }

    /// <summary>
    /// Runtime deserialization constructor. It uses the default key comparer and adds the entries
    /// in index order, so a duplicate key makes Add throw.
    /// </summary>
    protected SerializableDictionary(SerializationInfo info, StreamingContext context)
    {
      var itemCount = info.GetInt32("ItemCount");
      for (var i = 0; i < itemCount; i++)
      {
        var keyValuePair =
          (KeyValuePair<TKey, TValue>)info.GetValue(
            string.Format("Item{0}", i), typeof(KeyValuePair<TKey, TValue>));
        this.Add(keyValuePair.Key, keyValuePair.Value);
      }
    }
    #endregion

    #region Public Methods and Operators
    /// <summary>
    /// Two entries give ItemCount 2, Item0 and Item1; the reading constructor relies on this
    /// numbering.
    /// </summary>
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("ItemCount", Count);

      int itemIdx = 0;
      foreach (var kvp in this)
      {
        info.AddValue(string.Format("Item{0}", itemIdx), kvp, typeof(KeyValuePair<TKey, TValue>));
        itemIdx++;
      }
    }

    void IXmlSerializable.WriteXml(XmlWriter writer)
    {
      foreach (var kvp in this)
      {
        // Runtime types are recorded rather than TKey and TValue, so a derived key or value is
        // written and read back as its own type.
        Type keyType = kvp.Key.GetType();
        Type valueType = kvp.Value.GetType();

        // Produces, for example, <Item><Key Type="System.String"><string>a</string></Key><Value
        // Type="System.Int32"><int>1</int></Value></Item>.
        writer.WriteStartElement(ItemNodeName);

        writer.WriteStartElement(KeyNodeName);
        writer.WriteAttributeString(TypeNodeName, keyType.FullName);
        new XmlSerializer(keyType).Serialize(writer, kvp.Key);
        writer.WriteEndElement();

        writer.WriteStartElement(ValueNodeName);
        writer.WriteAttributeString(TypeNodeName, valueType.FullName);
        new XmlSerializer(valueType).Serialize(writer, kvp.Value);
        writer.WriteEndElement();

        writer.WriteEndElement();
      }
    }

    void IXmlSerializable.ReadXml(XmlReader reader)
    {
      // An empty element means an empty dictionary; only the element itself is consumed.
      if (reader.IsEmptyElement)
      {
        // Consumes the self-closing wrapper element so the reader is left after the dictionary.
        reader.Read();
        return;
      }

      // Consumes the wrapper's start tag; entries follow until its end tag.
      reader.ReadStartElement();

      while (reader.NodeType != XmlNodeType.EndElement)
      {

        /* <Item> */
        reader.ReadStartElement(ItemNodeName);

        /* <Key> */
        reader.MoveToElement();
        // Reads the Type attribute, relying on it being the first attribute of Key as WriteXml
        // emits it.
        reader.MoveToFirstAttribute();
        Type keyType = GetType(reader.Value, typeof(TKey));
        
        // Returns from the attribute to the element so ReadStartElement can consume the Key start
        // tag.
        reader.MoveToElement();
        reader.ReadStartElement(KeyNodeName);
        object key = new XmlSerializer(keyType).Deserialize(reader);
        // Closes Key after the inner object has been read by the serializer.
        reader.ReadEndElement();
        

        /* <Value> */
        reader.MoveToElement();
        reader.MoveToFirstAttribute();
        Type valueType = GetType(reader.Value, typeof(TValue));
        
        reader.MoveToElement();
        reader.ReadStartElement(ValueNodeName);
        object value = new XmlSerializer(valueType).Deserialize(reader);
        reader.ReadEndElement();
        

        // Closes Item.
        reader.ReadEndElement();

        Add((TKey)key, (TValue)value);

        // Skips whitespace so the loop test sees either the next Item or the wrapper's end tag.
        reader.MoveToContent();
      }

      // Consumes the wrapper's end tag, leaving the reader after the dictionary as the caller's
      // serializer expects.
      reader.ReadEndElement();
    }

    XmlSchema IXmlSerializable.GetSchema()
    {
      return null;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Only <paramref name="expectedType"/> or a type derived from it is read, whatever type the
    /// file names.
    /// </summary>
    private static Type GetType(string fullName, Type expectedType)
    {
      // A name that cannot be resolved, or a type outside TKey or TValue, is rejected before any
      // XmlSerializer is made for it.
      var type = GetType(fullName);
      if (type == null || !expectedType.IsAssignableFrom(type))
      {
        throw new InvalidOperationException($"The type '{fullName}' is not a {expectedType.FullName}.");
      }

      return type;
    }

    private static Type GetType(string fullName)
    {
      // Type.GetType with a bare full name finds only types in the core library or the calling
      // assembly, hence the wider search below.
      var type = Type.GetType(fullName);
      if (type != null)
      {
        return type;
      }

      // Returns null when no loaded assembly defines the type.
      type = AppDomain.CurrentDomain
                .GetAssemblies()
                .SelectMany(assembly => assembly.GetTypes(), (assembly, assemblyType) => new { assembly, assemblyType })
                .Where(e => e.assemblyType.FullName == fullName)
                .Select(e => e.assemblyType)
                .FirstOrDefault();

      // Null here makes the checking overload throw InvalidOperationException.
      return type;
    }

    #endregion

    #region Constants

    /// <summary>
    /// Element and attribute names shared by WriteXml and ReadXml; changing one breaks reading
    /// files written before.
    /// </summary>
    private const string ItemNodeName = "Item";

    private const string KeyNodeName = "Key";

    private const string TypeNodeName = "Type";

    private const string ValueNodeName = "Value";

    #endregion

  }
}
