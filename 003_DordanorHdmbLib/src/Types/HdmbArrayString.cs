/*
 * Holds a fixed-count array of strings, each capped at a settable maximum length, and moves it
 * between memory, XML type descriptions and a binary layout. The Val setter, the indexer and a
 * shrinking StringLength all cut strings longer than the cap. In binary, each element is a 4-byte
 * true length followed by the string padded with NUL characters to the cap, and reading reverses
 * this. Constructors set the count and cap first and call Init last, so elements start as empty
 * strings.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Dordanor.Diagnostics;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Interfaces;
using Unity;
using Resources = Dordanor.HdmbLib.Properties.Resources;

namespace Dordanor.HdmbLib.Types
{
  /// <summary>
  /// Wrapper Class to use arrays of strings in HDMB Components.
  /// </summary>
  [HdmbLegacyType("DORDANOR.HDMBLib.HDMBArrayString")]
  [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBArrayString")]
  internal class HdmbArrayString : HdmbBaseArray<string>
  {
    /// <summary>
    /// Maximum number of characters kept per element; it also fixes the padded width of each
    /// element in the binary form.
    /// </summary>
    private int _stringLength;

    internal HdmbArrayString(string id, int length, int stringLength)
      : base(id, length)
    {
      _stringLength = stringLength;
      Init();
    }

    /// <summary>
    /// Unlike the double array, this does not pass the element to the base; it reads its own type
    /// info, which sets Count and the cap before Init fills the elements.
    /// </summary>
    internal HdmbArrayString(XmlElement xmlElement)
    {
      ReadTypeInfo(xmlElement);
      Init();
    }

    protected HdmbArrayString(HdmbArrayString st) : base(st)
    {
      _stringLength = st._stringLength;
      Init();
    }

    internal void Init()
    {
      string defaultVal = string.Empty;
      for (int i = 0; i < Count; i++)
        val.SetValue(defaultVal, i);
    }

    ///<inheritdoc/>
    public override string ValueKeyword => Resources.StringArray;

    /// <summary>
    /// Each element costs the cap plus 1 plus 4 (the Int32 true length), with 4 more overall; for 3
    /// elements with cap 10 that is 3 * 15 + 4 = 49.
    /// </summary>
    public override int Size => (Count * (_stringLength + 1 + 4)) + 4;

    public string[] Val
    {
      set
      {
        // An array with another count, or holding any string whose length differs from the cap, is
        // logged and copied, and then each element longer than the cap is cut; with cap 3, "abcd"
        // becomes "abc".
        if (!SameDimension(value))
        {
          Logger?.Warn(CallerMemberInfo.Create(GetType()), string.Format(Resources.ArrayDimensionError, ID));

          AssignArray(value);

          int i = 0;
          foreach (string s in val)
          {
            if (s.Length > _stringLength)
              val.SetValue(s.Substring(0, _stringLength), i);
            i++;
          }
        }
        else
          AssignArray(value);
      }
    }

    ///<inheritdoc/>
    internal override string this[long i]
    {
      get => (string)((string[])val)[i].Clone();
      // The setter cuts at the cap; the getter returns a clone of the stored string.
      set => val.SetValue(value.Length > StringLength ? value.Substring(0, _stringLength) : value, i);
    }

    public int StringLength
    {
      get => _stringLength;
      set
      {
        int oldSize = _stringLength;
        _stringLength = value;
        // Only shrinking reassigns the array through Val, so stored strings are cut to the new
        // cap; growing leaves them unchanged.
        if (oldSize > value)
          Val = (string[])val;
      }
    }

    //<inheritdoc/>
    internal override string ValueFromString(string text)
    {
      return text;
    }

    ///<inheritdoc/>
    protected override void WriteElementToBinary(BinaryWriter writer, string element)
    {
      string writeElement;
      int trueLength = 0;
      // With cap 5, "ab" is written as true length 2 and "ab" plus three NULs; null or empty
      // writes length 0 and five NULs.
      if (string.IsNullOrEmpty(element))
      {
        writeElement = new string('\0', _stringLength);
      }
      else
      {
        trueLength = element.Length;
        writeElement = element + new string('\0', _stringLength - trueLength);
      }

      writer.Write(trueLength);
      writer.Write(writeElement);
    }

    //<inheritdoc/>
    protected override string ReadElementFromBinary(BinaryReader reader)
    {
      int trueLength = reader.ReadInt32();
      string element = reader.ReadString();

      // Everything from the first NUL is dropped before trueLength characters are taken, so "ab"
      // plus three NULs with length 2 reads back as "ab"; an all-NUL value gives the empty string.
      if (element.Contains('\0'))
      {
        int terminatorPos = element.IndexOf('\0');
        element = element.Remove(terminatorPos);
      }

      if (!string.IsNullOrEmpty(element))
        return element.Substring(0, trueLength);
      else
        return string.Empty;
    }

    ///<inheritdoc/>
    internal override void WriteTypeInfo(XmlWriter writer)
    {
      if (modified)
      {
        writer.WriteStartElement(Resources.StringArray);
        writer.WriteAttributeString(Resources.ID, id);
        writer.WriteAttributeString(Resources.Length, Count.ToString());
        writer.WriteAttributeString(Resources.StringLength, _stringLength.ToString());

        WriteOutputPositionInfo(writer);
        WriteTypeInfoFormatVersion(writer, 1);
        WriteTranslations(writer);
        WriteTypeInfoTags(writer);
        writer.WriteEndElement();
      }
    }

    ///<inheritdoc/>
    internal override void ReadTypeInfo(XmlElement xmlElement)
    {
      int formatVersion = ReadTypeInfoFormatVersion(xmlElement);

      // Format 0 takes the id from the element text, while format 1 takes it from the ID attribute
      // and also reads position, translations and tags; any other version leaves the fields
      // unchanged.
      switch (formatVersion)
      {
        case 0:
          id = xmlElement.InnerText;
          Count = int.Parse(xmlElement.GetAttribute(Resources.Length));
          _stringLength = int.Parse(xmlElement.GetAttribute(Resources.StringLength));
          break;

        case 1:
          id = xmlElement.GetAttribute(Resources.ID);
          Count = int.Parse(xmlElement.GetAttribute(Resources.Length));
          _stringLength = int.Parse(xmlElement.GetAttribute(Resources.StringLength));

          ReadOutputPositionInfo(xmlElement);
          ReadTranslations(xmlElement);
          ReadTypeInfoTags(xmlElement);
          break;
      }
    }

    ///<inheritdoc/>
    internal override void WriteToXml(XmlWriter writer)
    {
      writer.WriteStartElement(ValueKeyword);
      writer.WriteAttributeString(Resources.ID, ID);
      WriteElementsToXml(writer);
      writer.WriteEndElement();
    }

    ///<inheritdoc/>
    internal override void ReadFromXml(XmlElement xmlElement)
    {
      id = xmlElement.GetAttribute(Resources.ID);
      ReadElementsFromXml(xmlElement);
    }

    public override object Clone()
    {
      HdmbArrayString tr = new HdmbArrayString(this);
      UnityContainer?.BuildUp(tr);
      return tr;
    }

    /// <summary>
    /// This function determines if the size of the new string array is equal to the existing string array.
    /// </summary>
    /// <param name="arr">New string array</param>
    /// <returns>True if the new array has the same dimension as the existing one</returns>
    private bool SameDimension(string[] arr)
    {
      if (arr.Length != Count)
        return false;

      return arr.All(s => s.Length == _stringLength);
    }

    public override string DefaultValue => string.Empty;

    internal override void SetValue(int iteration)
    {
      // Ignored here
    }
  }
}
