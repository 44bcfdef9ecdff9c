/*
 * Loads a JSON list of version entries once, at construction, and answers lookups of the runtime
 * library file names listed for a version. A lookup returns null when no entry matches.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Vellelio.Io.ScsFileAccess;

namespace Dordanor.Fmu.ModelDependencyResolver.Runtime.Vcredist
{
  public class VcredistDependencyRepository : IVersionedFileDependencyRepository
  {
    private readonly List<VcredistRuntimeDependencies> _runtimeDependencies;

    [Unity.Dependency]
    public ILogger Logger { get; set; }

    [Unity.InjectionConstructor]
    public VcredistDependencyRepository(string dependencyDefinitionPath)
    {
      Logger?.Info($"Try to read VCredist runtime dependency list from file {dependencyDefinitionPath}");

      // FileShare.ReadWrite lets other processes keep the definition file open for writing while
      // it is read here.
      using (var stream = new FileStream(dependencyDefinitionPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
      {
        var jsonSerializer = new DataContractJsonSerializer(typeof(List<VcredistRuntimeDependencies>));

        _runtimeDependencies =((List<VcredistRuntimeDependencies>)jsonSerializer.ReadObject(stream));
      }

      // When a logger is set, an empty list makes Aggregate throw InvalidOperationException,
      // because Aggregate without a seed needs at least one element.
      Logger?.Info($"VCredist runtime dependencies successfully fetched for VELLELIO versions " +
                   $"{(_runtimeDependencies.Select(el => el.VellelioVersion).Aggregate((current, next) => current + ", " + next))}");
    }


    #region IVersionedFileDependencyRepository

    /// <summary>
    /// Maps the specified <paramref name="vellelioVersion"/> to a list of file dependencies.
    /// </summary>
    /// <param name="vellelioVersion">The program version of VELLELIO.</param>
    /// <returns>A list of file names of runtime library dependencies for the specified <paramref name="vellelioVersion"/> or null.</returns>
    public IList<string> GetFiles(string vellelioVersion)
    {
      // Versions are compared by exact, case-sensitive string equality; with duplicate entries the
      // first one wins.
      return _runtimeDependencies.FirstOrDefault(el => el.VellelioVersion == vellelioVersion)?.Files;
    }
    #endregion IVersionedFileDependencyRepository
  }
}
