using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Fmu.Common;
using Dordanor.Vellelio.Io.ScsFileAccess;
using System.Collections.Generic;
using System.Linq;

namespace Dordanor.Fmu.ModelDependencyResolver.Media
{
  public class MediaDependencyResolver : IModelDependencyResolver
  {
    [Unity.Dependency]
    public ILogger Logger { get; set; }

    [Unity.Dependency]
    public IMediaPathProvider MediaPathProvider { get; set; }

    /// <summary>
    /// Reads the function model dependency files.
    /// </summary>
    /// <param name="dataSource">Contains the information of a FMU.</param>
    /// <returns>A <see cref="Dictionary{T_KEY,T_VALUE}"/> of all dependencies. The key is a path to the dependency and the value is the type of the dependency.</returns>
    public Dictionary<string, DependencyType> Read(IDataSource dataSource)
    {
      Logger?.Info($"Try to resolve required media files from {dataSource.FileName}.");

      var scsFile = new ScsFile(dataSource.FileName);

      var scsFileAnalyzer = new ScsFileAnalyzer(scsFile);

      var mediaPaths = scsFileAnalyzer.FindAllMediaRecursively(null)
        .Select(el => el.Split(';').FirstOrDefault())
        .Distinct()
        .ToList().Select(foundMedium => MediaPathProvider.GetFullPathToMedium(scsFileAnalyzer.Version, foundMedium))
        .ToDictionary(fullMediumPath => fullMediumPath,
          fullMediumPath => DependencyType.Medium);


      Logger?.Info($"Media files successfully resolved from {dataSource.FileName}.");

      return mediaPaths;
    }
  }
}
