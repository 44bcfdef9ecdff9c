/*
 * One JSON entry linking a version string to a UUID and file names, read by
 * DataContractJsonSerializer with the property names as keys.
 */
using System.Collections.Generic;
namespace Dordanor.Fmu.ModelDependencyResolver.Runtime.Vellelio
{
  [System.Runtime.Serialization.DataContract]
  public class VellelioRuntimeDependencies
  {
    [System.Runtime.Serialization.DataMember]
    public string Version { get; set; }

    [System.Runtime.Serialization.DataMember]
    public string Uuid { get; set; }

    [System.Runtime.Serialization.DataMember]
    public List<string> Files { get; set; }
  }
}
