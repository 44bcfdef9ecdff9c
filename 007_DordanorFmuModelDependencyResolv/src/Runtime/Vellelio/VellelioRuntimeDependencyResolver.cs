using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Fmu.Common;
using Dordanor.Fmu.Common.Exceptions;
using Dordanor.Vellelio.Io.ScsFileAccess;
using Dordanor.Net.Utilities.Registry;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dordanor.Fmu.ModelDependencyResolver.Runtime.Vellelio
{
  public class VellelioRuntimeDependencyResolver : IModelDependencyResolver
  {
    /// <summary>
    /// The {Uuid} placeholder is replaced by the UUID from the repository before the lookup.
    /// </summary>
    private const string CurrentUserRegistryPath = @"HKEY_CURRENT_USER\Software\Classes\TypeLib\{Uuid}\1.0\0\win32";
    private const string LocalMachineRegistryPath = @"HKEY_LOCAL_MACHINE\Software\Classes\TypeLib\{Uuid}\1.0\0\win32";

    [Unity.Dependency]
    public ILogger Logger { get; set; }

    [Unity.Dependency]
    public IVellelioRuntimeDependencyRepository VellelioRuntimeDependencyRepository { get; set; }

    [Unity.Dependency]
    public IRegistryService RegistryService { get; set; }

    /// <summary>
    /// Reads the function model dependency files.
    /// </summary>
    /// <param name="dataSource">Contains the information of a FMU.</param>
    /// <returns>A <see cref="Dictionary{T_KEY,T_VALUE}"/> of all dependencies. The key is a path to the dependency and the value is the type of the dependency.</returns>
    public Dictionary<string, DependencyType> Read(IDataSource dataSource)
    {
      Logger?.Info($"Try to resolve runtime dependencies from file {dataSource.FileName}.");

      var provider = new ScsFileVersionProvider(dataSource.FileName);

      var vellelioUuid = VellelioRuntimeDependencyRepository.GetUuid(provider.Version);

      // A version without a UUID cannot be located in the registry, so it is treated as
      // unsupported.
      if (string.IsNullOrEmpty(vellelioUuid))
      {
        Logger?.Error($"Unable to resolve UUID for VELLELIO version {provider.Version}.");
        throw new FmuVersionNotSupportedException(provider.Version);
      }

      //Read registry entry for type library and determine Vellelio path
      //check first in current user registry
      //afterwards in local machine registry
      var vellelioInstallationPath = RegistryService.GetRegistryValue(CurrentUserRegistryPath.Replace("{Uuid}", vellelioUuid), "", null) as string;

      if (string.IsNullOrEmpty(vellelioInstallationPath))
      {
        vellelioInstallationPath = RegistryService.GetRegistryValue(LocalMachineRegistryPath.Replace("{Uuid}", vellelioUuid), "", null) as string;
      }

      if (string.IsNullOrEmpty(vellelioInstallationPath))
      {
        Logger?.Error($"Unable to resolve installation path for VELLELIO version {provider.Version}.");
        throw new VellelioInstallationNotFoundException(provider.Version);
      }

      // Climbs two levels above the registered path: the parent of the registered entry, then that
      // folder's directory.
      var vellelioInstallationFolder = Path.GetDirectoryName(new DirectoryInfo(vellelioInstallationPath).Parent.FullName) ?? string.Empty;

      // If the UUID exists but no file list does, this is null and ToDictionary throws.
      var runtimeDependencies = VellelioRuntimeDependencyRepository.GetFiles(provider.Version);

      Logger?.Info(
        $"Dependencies for VELLELIO version {provider.Version} successfully resolved from folder '{vellelioInstallationFolder}'.");

      return runtimeDependencies
        .ToDictionary(
          (file) => Path.Combine(vellelioInstallationFolder, file),
          (file) => DependencyType.RuntimeDependency);
    }
  }
}
