/*
 * Declares a builder that gathers definitions of the files an FMU package will contain. Each kind
 * of input is added by its own call, the results are read back through Result, and logging goes
 * through an assignable logger.
 */
using Dordanor.Diagnostics;
using System.Collections.Generic;
using Dordanor.Io.Packaging;
using Dordanor.Fmu.Common;

namespace FmuGenerator
{
    public interface IPackageDefinitionBuilder
    {
        IEnumerable<PackageFileDefinition> Result { get; }
        ILogger Logger { get; set; }

        void AddModelDescription(string filePath);
        void AddImage(string filePath);
        void AddHelp(string helpDirectory);
        void AddCoolingSystem(string filePath);
        void Add32And64BitDlls(string fmuDll32, string fmuDll64);
        void AddDependencies(IDictionary<string, DependencyType> dependencies);
    }
}
