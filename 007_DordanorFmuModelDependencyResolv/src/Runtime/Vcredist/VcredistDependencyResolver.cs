using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Fmu.Common;
using Dordanor.Fmu.Common.Exceptions;
using Dordanor.Vellelio.Io.ScsFileAccess;

namespace Dordanor.Fmu.ModelDependencyResolver.Runtime.Vcredist
{
  public class VcredistDependencyResolver : IModelDependencyResolver
  {
    private readonly string _relativeRuntimeDllLocation;

    [Unity.Dependency]
    public ILogger Logger { get; set; }

    [Unity.Dependency]
    public IVersionedFileDependencyRepository VcredistDependencyRepository { get; set; }

    [Unity.InjectionConstructor]
    public VcredistDependencyResolver(string relativeRuntimeDllLocation)
    {
      _relativeRuntimeDllLocation = relativeRuntimeDllLocation;
    }

    /// <summary>
    /// Reads the function model dependency files.
    /// </summary>
    /// <param name="dataSource">Contains the information of a FMU.</param>
    /// <returns>A <see cref="Dictionary{T_KEY,T_VALUE}"/> of all dependencies. The key is a path to the dependency and the value is the type of the dependency.</returns>
    public Dictionary<string, DependencyType> Read(IDataSource dataSource)
    {
      Logger?.Info($"Try to resolve runtime dependencies from file {dataSource.FileName}.");

      var provider = new ScsFileVersionProvider(dataSource.FileName);

      var runtimeDependencies = VcredistDependencyRepository.GetFiles(provider.Version);

      // A version without an entry is not supported.
      if (runtimeDependencies == null)
      {
        Logger?.Error($"Unable to resolve VCredist runtime dependencies for VELLELIO version {provider.Version}.");
        throw new FmuVersionNotSupportedException(provider.Version);
      }

      Logger?.Info($"Dependencies for VELLELIO version {provider.Version} successfully resolved.");

      return runtimeDependencies
        .ToDictionary(
          (file) => Path.Combine(Directory.GetCurrentDirectory(), _relativeRuntimeDllLocation, file),
          (file) => DependencyType.RuntimeDependency);
    }
  }
}
