/// <summary>
/// Unit-group codes of the native VELLELIO host (LegacyUnitConverter maps quantity types to them);
/// 0 means no known unit group.
/// </summary>
public enum EUnit
{
  Unknown = 0
}
