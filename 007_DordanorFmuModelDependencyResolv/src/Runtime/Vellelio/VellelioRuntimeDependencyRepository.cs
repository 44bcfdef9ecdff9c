using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;

namespace Dordanor.Fmu.ModelDependencyResolver.Runtime.Vellelio
{
  public class VellelioRuntimeDependencyRepository : IVellelioRuntimeDependencyRepository
  {
    private readonly List<VellelioRuntimeDependencies> _runtimeDependencies;

    [Unity.Dependency]
    public ILogger Logger { get; set; }

    [Unity.InjectionConstructor]
    public VellelioRuntimeDependencyRepository(string dependencyDefinitionPath)
    {
      Logger?.Info($"Try to read runtime dependency list from file {dependencyDefinitionPath}");

      using (var stream = new FileStream(dependencyDefinitionPath, FileMode.Open, FileAccess.Read))
      {
        var jsonSerializer = new DataContractJsonSerializer(typeof(List<VellelioRuntimeDependencies>));

        // Throws if the file is missing or is not a JSON array of entries.
        _runtimeDependencies =((List<VellelioRuntimeDependencies>)jsonSerializer.ReadObject(stream));
      }

      // Aggregate throws when the file holds no entries.
      Logger?.Info(
        $"Runtime dependencies successfully fetched for VELLELIO versions " +
        $"{_runtimeDependencies.Select(el => el.Version).Aggregate((current, next) => current + ", " + next)}");
    }

    /// <summary>
    /// Maps the specified <paramref name="vellelioVersion"/> to an assigned UUID of the COM library of VELLELIO.
    /// </summary>
    /// <param name="vellelioVersion">The program version of VELLELIO.</param>
    /// <returns>An UUID for the specified <paramref name="vellelioVersion"/> or null.</returns>
    public string GetUuid(string vellelioVersion)
    {
      // Matching uses exact, case-sensitive string equality on Version.
      return _runtimeDependencies.FirstOrDefault(x => x.Version == vellelioVersion)?.Uuid;
    }

    /// <summary>
    /// Maps the specified <paramref name="vellelioVersion"/> to a list of file dependencies.
    /// </summary>
    /// <param name="vellelioVersion">The program version of VELLELIO.</param>
    /// <returns>A list of file names of runtime dependencies for VELLELIO for the specified <paramref name="vellelioVersion"/> or null.</returns>
    public IList<string> GetFiles(string vellelioVersion)
    {
      return _runtimeDependencies.FirstOrDefault(x => x.Version == vellelioVersion)?.Files;
    }
  }
}
