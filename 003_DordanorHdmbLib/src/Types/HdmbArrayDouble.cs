/*
 * Stores an array of doubles for HDMB components. Each element is written and read as an 8-byte
 * binary double. Text values are parsed with en-us number rules, and NaN stands for unset or
 * unparsable values.
 */
using System.Globalization;
using System.IO;
using System.Xml;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Interfaces;
using Unity;
using Resources = Dordanor.HdmbLib.Properties.Resources;

namespace Dordanor.HdmbLib.Types
{
  /// <summary>
  /// Wrapper Class to use arrays of type double in HDMB Components
  /// </summary>
  [HdmbLegacyType("DORDANOR.HDMBLib.HDMBArrayDouble")]
  [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBArrayDouble")]
  internal class HdmbArrayDouble : HdmbBaseArrayValue<double>
  {
    /// <summary>
    /// Byte width of one element, matching what BinaryWriter.Write(double) writes and ReadDouble
    /// reads.
    /// </summary>
    static HdmbArrayDouble() => size = 8;

    internal HdmbArrayDouble(string id, int length) : base(id, length)
    {
      //nothing to do here
    }

    internal HdmbArrayDouble(XmlElement xmlElement) : base(xmlElement)
    {
      //nothing to do here
    }

    protected HdmbArrayDouble(HdmbArrayDouble st) : base(st)
    {
      // Nothing to do here
    }

    protected HdmbArrayDouble()
    {
      // Nothing to do here
    }

    public override object Clone()
    {
      HdmbArrayDouble tr = new HdmbArrayDouble(this);
      // When a container is set, it injects the clone's dependencies just as it did for the
      // source.
      UnityContainer?.BuildUp(tr);
      return tr;
    }

    public override string ValueKeyword => Resources.DoubleArray;

    protected override void WriteElementToBinary(BinaryWriter writer, double el) => writer.Write(el);

    protected override double ReadElementFromBinary(BinaryReader reader) => reader.ReadDouble();

    internal override double ValueFromString(string text)
    {
      double parsed;
      // Text that does not parse, for example "abc", gives NaN rather than an exception; under
      // en-us rules "1.5" and "1e3" parse the same on any machine.
      if (!double.TryParse(text, NumberStyles.Float, CultureInfo.GetCultureInfo("en-us"), out parsed))
        parsed = double.NaN;
      return parsed;
    }

    public override double DefaultValue => double.NaN;

    internal override void SetValue(int iteration)
    {
      // Ignored here
    }
  }
}
