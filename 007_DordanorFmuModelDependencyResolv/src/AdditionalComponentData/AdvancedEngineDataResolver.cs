/*
 * Collects the data files named by qualifying object groups at the root of a model file's cooling
 * system and returns them as component dependencies. Each file name is resolved against the
 * directory the analyzer reports for the engine component type. A group qualifies only when its
 * designator matches exactly and its model number is above zero. A file name that resolves outside
 * that directory stops the whole read with an InvalidDataException.
 */
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Fmu.Common;
using Dordanor.Io.NeutralFile;
using Dordanor.Vellelio.Io.ScsFileAccess;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dordanor.Fmu.ModelDependencyResolver.AdditionalComponentData
{
  public class AdvancedEngineDataResolver : IModelDependencyResolver
  {
    private const string AdvancedEngineDesignator = "GEMESSENE_MOTOR";
    private const string AdvancedModelValueName = "ADV_MODEL";
    private const string AdvancedEngineFileValueName = "ADV_ENG_FILE";
    private const string EngineComponentType = "HM";

    [Unity.Dependency]
    public ILogger Logger { get; set; }

    /// <summary>
    /// Reads the data files of all advanced engines of the model.
    /// </summary>
    /// <param name="dataSource">Contains the information of a FMU.</param>
    /// <returns>A <see cref="Dictionary{T_KEY,T_VALUE}"/> of all dependencies. The key is a path to the dependency and the value is the type of the dependency.</returns>
    public Dictionary<string, DependencyType> Read(IDataSource dataSource)
    {
      Logger?.Info($"Try to resolve advanced engine data from {dataSource.FileName}.");

      var result = new Dictionary<string, DependencyType>();

      var scsFile = new ScsFile(dataSource.FileName);

      // Only object groups directly under the root are inspected; nested groups are not searched.
      var advancedEngines = scsFile.CoolingSystem.Root.Content
        .OfType<IObjectGroup>()
        .Where(IsAdvancedEngine)
        .ToList();

      var engineDirectory = new ScsFileAnalyzer(scsFile).GetComponentTypeDirectory(EngineComponentType);

      foreach (var engine in advancedEngines)
      {
        var engineFile = engine.GetFirstTextValue(AdvancedEngineFileValueName);

        // A missing or empty file value leaves that engine out without error.
        if (!string.IsNullOrEmpty(engineFile?.Value))
        {
          // Path.Combine returns the second part unchanged when it is rooted, so an absolute name
          // skips the directory and is caught by the check below.
          var engineFilePath = Path.Combine(engineDirectory, engineFile.Value);

          if (!IsInsideDirectory(engineDirectory, engineFilePath))
          {
            Logger?.Error($"The engine data file {engineFile.Value} is not located in the engine directory.");
            throw new InvalidDataException($"The engine data file {engineFile.Value} is not located in the engine directory.");
          }

          // The indexer overwrites instead of throwing, so a file two engines name is listed once.
          result[engineFilePath] = DependencyType.Component;
        }
      }

      Logger?.Info(advancedEngines.Count == 0
        ? "No advanced egnine data neccessary."
        : "(Successfully resolved advanced engine data: " + string.Join(", ", result.Keys));

      return result;
    }

    private static bool IsInsideDirectory(string directory, string path)
    {
      // An empty directory is treated as the current directory. Example: directory C:\eng with
      // path C:\eng\..\x.dat gives base C:\eng\ and full path C:\x.dat, so the check fails.
      var baseFullPath = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);

      // The trailing separator keeps a sibling such as C:\engine2 from matching the prefix C:\eng.
      if (!baseFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
      {
        baseFullPath += Path.DirectorySeparatorChar;
      }

      return Path.GetFullPath(path).StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsAdvancedEngine(IObjectGroup block)
    {
      if (block.Designator != AdvancedEngineDesignator)
      {
        return false;
      }

      // A missing value yields null, so such a group does not count as advanced.
      var advancedModel = block.GetFirstNumericValueOrNull(AdvancedModelValueName)?.Value;

      return advancedModel.HasValue && advancedModel.Value > 0d;
    }
  }
}
