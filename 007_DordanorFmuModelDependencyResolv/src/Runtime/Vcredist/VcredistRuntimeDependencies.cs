using System.Collections.Generic;

namespace Dordanor.Fmu.ModelDependencyResolver.Runtime.Vcredist
{
  /// <summary>
  /// One entry of the JSON definition file; VellelioVersion is compared by exact string equality.
  /// </summary>
  [System.Runtime.Serialization.DataContract]
  public class VcredistRuntimeDependencies
  {
    [System.Runtime.Serialization.DataMember]
    public string VellelioVersion { get; set; }

    [System.Runtime.Serialization.DataMember]
    public List<string> Files { get; set; }
  }
}
