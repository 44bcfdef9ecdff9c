using System.IO;
using System.Xml;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Interfaces;
using Unity;
using Resources = Dordanor.HdmbLib.Properties.Resources;

namespace Dordanor.HdmbLib.Types
{
  /// <summary>
  /// Wrapper Class to use arrays of type long in HDMB Components
  /// </summary>
  [HdmbLegacyType("DORDANOR.HDMBLib.HDMBArrayLong")]
  [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBArrayLong")]
  internal class HdmbArrayLong : HdmbBaseArrayValue<int>
  {
    /// <summary>
    /// Byte width of one element; the array holds int, which BinaryWriter writes as 4 bytes.
    /// </summary>
    static HdmbArrayLong() => size = 4;

    internal HdmbArrayLong(string id, int length) : base(id, length)
    {
      //nothing to do here
    }

    internal HdmbArrayLong(XmlElement xmlElement) : base(xmlElement)
    {
      //nothing to do here
    }

    protected HdmbArrayLong(HdmbArrayLong st) : base(st)
    {
      // Nothing to do here
    }

    public override string ValueKeyword => Resources.LongArray;

    public override object Clone()
    {
      HdmbArrayLong tr = new HdmbArrayLong(this);
      UnityContainer?.BuildUp(tr);
      return tr;
    }

    protected override void WriteElementToBinary(BinaryWriter writer, int el) => writer.Write(el);

    protected override int ReadElementFromBinary(BinaryReader reader) => reader.ReadInt32();

    /// <summary>
    /// Unlike the double array, this parse throws on bad input and uses the current culture.
    /// </summary>
    internal override int ValueFromString(string text) => int.Parse(text);

    /// <summary>
    /// int.MinValue marks a value that was never set.
    /// </summary>
    public override int DefaultValue => int.MinValue;

    internal override void SetValue(int iteration)
    {
      // Ignored here
    }
  }
}
