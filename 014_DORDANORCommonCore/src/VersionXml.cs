using System;
using System.Xml.Serialization;

namespace DORDANOR.Common.Core
{
  /// <summary>
  /// Class Version wrapper for XML serializer to ignore the property that is actually serialized, but
  /// marks the method to serialize the version
  /// </summary>
  [Serializable]
  [XmlType("Version")]
  public class VersionXml
  {
    public VersionXml()
    {
      Version = null;
    }

    public VersionXml(Version version)
    {
      Version = version;
    }

    /// <summary>
    /// Version has no serializer-friendly form, so it is excluded and carried as text through
    /// Value.
    /// </summary>
    [XmlIgnore]
    public Version Version { get; set; }

    [XmlAttribute]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public string Value { get => Version?.ToString() ?? string.Empty;
      // Text that does not parse sets Version to null, so a bad file value is lost without error.
      set => Version = Version.TryParse(value, out Version version) ? version : null;
    }

    public static implicit operator Version(VersionXml versionXml)
    {
      // A null wrapper throws here.
      return versionXml.Version;
    }

    public static implicit operator VersionXml(Version version)
    {
      return new VersionXml(version);
    }

    public override string ToString()
    {
      return Value;
    }
  }
}
