/*
 * Collects the cabin CFD data files that an SCS model refers to, and returns them as full paths
 * marked as component dependencies. Read opens the file named by the data source, finds the
 * cooling system block and walks each cabin subsystem inside it. A subsystem with a nonzero
 * variable-flow-field flag adds the text cells of columns 2 and 3 of every row of its first
 * matching table. Any other subsystem adds its two single field names. AddTextValue joins each
 * non-empty name with the CFD data folder and writes it into the shared result dictionary.
 */
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Fmu.Common;
using Dordanor.Io.NeutralFile;
using Dordanor.Vellelio.Io.ScsFileAccess;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dordanor.Fmu.ModelDependencyResolver.AdditionalComponentData
{
    public class CfdDataResolver : IModelDependencyResolver
    {
        [Unity.Dependency]
        public ILogger Logger { get; set; }

        public Dictionary<string, DependencyType> Read(IDataSource dataSource)
        {
            Logger?.Info($"Try to resolve cabin CFD data from {dataSource.FileName}.");

            Dictionary<string, DependencyType> dependentData = new Dictionary<string, DependencyType>();
            var scsFile = new ScsFile(dataSource.FileName);

            var coolingSystem = (IObjectGroup)scsFile.CoolingSystem.Root.Content.FirstOrDefault(mainBlock => mainBlock.Designator == "KUEHLSYSTEM");
            if (coolingSystem == null)
            {
                // A missing cooling system gives null, while a system that needs no files gives an
                // empty dictionary, so callers can tell the two cases apart.
                return null;
            }
            var subSystemsCabin = coolingSystem.Content.OfType<IObjectGroup>().Where(subBlock => subBlock.Designator == "SYS_KOMP_KAR").ToList();
            var modelFolder = new ScsFileAnalyzer(scsFile).GetApplicationFolder(FolderType.CfdDataFiles);
            foreach (var subSystemCabin in subSystemsCabin)
            {
                NumericValue varFlowField = subSystemCabin.GetFirstNumericValueOrNull("IsVariableFlowfield");
                // A missing flag, a null value or exactly 0 all take the single-field branch
                // below.
                if (varFlowField != null && varFlowField.Value != null && !varFlowField.Value.Equals(0d))
                {
                    // variable Flowfield or Temperature offset used
                    // search first table starting with "VarFlowField:Value1"
                    ITable varFlowFieldTable = subSystemCabin.GetFirstTableOrNullStartingWith("VarFlowField:Value1");
                    if (varFlowFieldTable != null)
                    {
                        for (int rowIdx = 0; rowIdx < varFlowFieldTable.NumberOfRows; rowIdx++)
                        {
                            // A cell that is not text becomes null through the as cast, and
                            // AddTextValue then skips it.
                            TextValue flowField = varFlowFieldTable.GetValue(2, rowIdx) as TextValue;
                            TextValue tempOffset = varFlowFieldTable.GetValue(3, rowIdx) as TextValue;

                            AddTextValue(dependentData, modelFolder, flowField);
                            AddTextValue(dependentData, modelFolder, tempOffset);
                        }
                    }
                }
                else
                {
                    // system uses only one cabin flow field
                    AddTextValue(dependentData, modelFolder, subSystemCabin.GetFirstTextValueOrNull("KONVEKTIONSFELD"));
                    AddTextValue(dependentData, modelFolder, subSystemCabin.GetFirstTextValueOrNull("DIFFUSIONSFELD"));
                }
            }

            // Aggregate throws on an empty sequence, so the count check must be made before the
            // names are joined.
            Logger?.Info(dependentData.Count == 0
                ? "No cabin CFD data necessary."
                : $"(Successfully resolved advanced engine data: {dependentData.Keys.Aggregate((current, item) => current + ", " + item)}");

            return dependentData;
        }

        private static void AddTextValue(IDictionary<string, DependencyType> dictionary, string folder, TextValue fileName)
        {
            if (!string.IsNullOrEmpty(fileName?.Value))
            {
                // Writing through the indexer makes duplicates harmless: two subsystems that name
                // the same file leave one entry.
                dictionary[Path.Combine(folder, fileName.Value)] = DependencyType.Component;
            }
        }
    }
}
