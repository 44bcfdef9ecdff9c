/*
 * Builds the list of entries that describe what goes into an FMU archive and where each one sits.
 * Each public Add method maps a source file or folder to a folder inside the archive, sometimes
 * renaming it, and appends one PackageFileDefinition to a shared list. Result exposes that list in
 * the order the entries were added. Each file or directory source is checked for existence first;
 * a missing one is logged and thrown as FmuSourceNotFoundException, and entries added before it
 * stay in the list. The model identifier passed to the constructor sets the names of the cooling
 * system file and of both DLLs.
 */
namespace FmuGenerator
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Dordanor.Diagnostics;
    using Dordanor.Fmu.Common;
    using Dordanor.Fmu.Common.Exceptions;
    using Dordanor.Io.Packaging;
    using Unity;

    public class PackageDefinitionBuilder : IPackageDefinitionBuilder
    {
        private readonly List<PackageFileDefinition> _packageContent;
        private readonly string _modelIdentifier;

        public PackageDefinitionBuilder(string modelIdentifier)
        {
            _packageContent = new List<PackageFileDefinition>();
            _modelIdentifier = modelIdentifier;
            // This runs during construction, so the sources folder is always the first entry. A
            // property-injected Logger cannot be set yet at this point, so nothing is logged for
            // it.
            AddEmptyFolder(@".\sources\");
        }

        public IEnumerable<PackageFileDefinition> Result => _packageContent;

        [Dependency]
        public ILogger Logger { get; set; }

        public void AddModelDescription(string filePath)
        {
            // An empty folder puts the model description at the archive root under its own file
            // name.
            AddFile(filePath, "");
        }

        public void AddImage(string filePath)
        {
            // Whatever the source file is called, the image is stored at the root as model.png.
            AddFile(filePath, "", "model.png");
        }
        public void AddHelp(string helpDirectory)
        {
            AddDirectory(new DirectoryInfo(helpDirectory), @".\documentation\");
        }

        public void AddCoolingSystem(string filePath)
        {
            // The check is case-insensitive: identifier "Pump" gives "Pump.scs", while "Pump.SCS"
            // is kept as it is.
            string fileName = _modelIdentifier.ToLower().EndsWith(".scs") ? _modelIdentifier : _modelIdentifier + ".scs";
            AddFile(filePath, @".\resources\CoolingSystems\", fileName);
        }

        public void Add32And64BitDlls(string fmuDll32, string fmuDll64)
        {
            // Identifier "Pump.scs" gives "Pump.dll". Both builds get the same name and differ
            // only by their win32 or win64 folder.
            string filename = Path.GetFileNameWithoutExtension(_modelIdentifier) + ".dll"; 
            AddFile(fmuDll32, @".\binaries\win32\", filename);
            AddFile(fmuDll64, @".\binaries\win64\", filename);
        }

        public void AddDependencies(IDictionary<string, DependencyType> dependencies)
        {
            foreach (KeyValuePair<string, DependencyType> dependency in dependencies)
            {
                switch (dependency.Value)
                {
                    case DependencyType.Component:
                        // Component files are routed by extension only; a component ending in
                        // neither .aem nor .dat adds no entry.
                        if (dependency.Key.ToLower().EndsWith(".aem"))
                        {
                            AddFile(dependency.Key, @".\resources\Components\", null);
                        }
                        if (dependency.Key.ToLower().EndsWith(".dat"))
                        {
                            AddFile(dependency.Key, @".\resources\CabinCFDs\", null);
                        }
                        break;
                    case DependencyType.Medium:
                        AddFile(dependency.Key, @".\resources\Media\", null);
                        break;
                    case DependencyType.PluginDll:
                        // The target is built from the last two folder names of the DLL's path.
                        // For example, "C:\x\System\Foo\p.dll" gives pluginDll "Foo" and
                        // systemFolder "System", so the file goes under
                        // ".\binaries\System\System\Foo".
                        DirectoryInfo directoryInfo = new DirectoryInfo(Path.GetDirectoryName(dependency.Key));
                        string pluginDll = directoryInfo.Name;
                        string systemFolder = directoryInfo.Parent.Name;

                        AddFile(dependency.Key, @".\binaries\System\" + systemFolder + @"\" + pluginDll, null);
                        break;
                    case DependencyType.RuntimeDependency:
                        // Only the lower-cased copy is used to pick the folder, which makes the
                        // suffix tests case-insensitive; the file is still added from its original
                        // path.
                        string packageFolder = ConcludePackageFolderFromRuntimeFilePath(dependency.Key.ToLower());
                        AddFile(dependency.Key, packageFolder, null);
                        break;
                }
            }
        }

        /// <summary>
        /// Maps a runtime file to a package folder by the end of its parent path; any folder not
        /// listed falls back to the vellelio folder.
        /// </summary>
        private static string ConcludePackageFolderFromRuntimeFilePath(string completeFilePathOfRuntimeDependency)
        {
            string packageFolder = @".\binaries\vellelio\";
            string parentFolder = Path.GetDirectoryName(completeFilePathOfRuntimeDependency);

            if (parentFolder != null)
            {
                // Only the end of the parent path is compared. For example,
                // "c:\app\program\gui\x.dll" has parent "c:\app\program\gui" and maps to
                // ".\binaries\vellelio\gui\", while "c:\app\bin\x.dll" keeps the default folder.
                if (parentFolder.EndsWith(@"\plugin"))
                {
                    packageFolder = @".\binaries\Plugin\";
                }
                else if (parentFolder.EndsWith(@"\system\db"))
                {
                    packageFolder = @".\binaries\System\DB\";
                }
                else if (parentFolder.EndsWith(@"\system"))
                {
                    packageFolder = @".\binaries\System\";
                }
                else if (parentFolder.EndsWith(@"\program\gui"))
                {
                    packageFolder = @".\binaries\vellelio\gui\";
                }
            }

            return packageFolder;
        }

        private void AddEmptyFolder(string packageFolder)
        {
            Logger?.Info(CallerMemberInfo.Create(), $"Adding empty folder '{packageFolder}' to package definition.");
            _packageContent.Add(new PackageFileDefinition { DirectoryPathInArchive = packageFolder });
        }

        private void AddFile(string filePath, string packageFolder, string renameFileInArchiveTo = null)
        {
            AddFile(new FileInfo(filePath), packageFolder, renameFileInArchiveTo);
        }

        private void AddFile(FileInfo fileInfo, string packageFolder, string renameFileInArchiveTo = null)
        {
            // The existence check comes before logging and adding, so a missing file leaves the
            // list unchanged.
            CheckSourceIsExisting(fileInfo);

            Logger?.Info(CallerMemberInfo.Create(), $"Adding file '{fileInfo.Name}' to package definition (folder: '{packageFolder}').");
            PackageFileDefinition packageFileDefinition = new PackageFileDefinition
            {
                FileSystemInfo = fileInfo,
                DirectoryPathInArchive = packageFolder,
                SaveAs = renameFileInArchiveTo
            };
            _packageContent.Add(packageFileDefinition);
        }

        private void AddDirectory(DirectoryInfo directoryInfo, string packageFolder)
        {
            // The whole directory becomes a single entry; its contents are not listed here.
            CheckSourceIsExisting(directoryInfo);

            Logger?.Info(CallerMemberInfo.Create(), $"Adding contents of '{directoryInfo.Name}' to package definition (folder: '{packageFolder}').");
            PackageFileDefinition packageFileDefinition = new PackageFileDefinition
            {
                FileSystemInfo = directoryInfo,
                DirectoryPathInArchive = packageFolder
            };
            _packageContent.Add(packageFileDefinition);
        }

        private void CheckSourceIsExisting(FileSystemInfo fileSystemInfo)
        {
            if (fileSystemInfo.Exists)
            {
                return; // Everything is ok.
            }

            Logger?.Error(CallerMemberInfo.Create(), $"The FMU source '{fileSystemInfo.Name}' does not exist!");

            // Files and directories both end up here, and the exception carries only the entry's
            // name, not its full path.
            throw new FmuSourceNotFoundException(fileSystemInfo.Name);
        }
    }
}
