using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Dordanor.Io.NeutralFile;

namespace Dordanor.Vellelio.Io.ScsFileAccess
{
    /// <summary>
    /// Reads the parts of a cooling-system file the FMU generation needs.
    /// Layout: VERSION on the root, [SIMULATIONSPARAMETER], [SCS_DIRECTORIES], component blocks
    /// such as [GEMESSENE_MOTOR], controllers as (REGLER) blocks and media as MEDIUM values.
    /// </summary>
    public class ScsFileAnalyzer
    {
        private const string VersionDesignator = "VERSION";
        private const string SimulationParametersDesignator = "SIMULATIONSPARAMETER";
        private const string DirectoriesDesignator = "SCS_DIRECTORIES";
        private const string PathDefinedByRootDesignator = "PathDefinedByRoot";
        private const string ControllerDesignator = "REGLER";
        private const string MediumDesignator = "MEDIUM";
        private const string ComponentsFolder = "Components";

        private readonly ScsFile _scsFile;

        public ScsFileAnalyzer(ScsFile scsFile)
        {
            _scsFile = scsFile;
        }

        private IObjectGroup Root => _scsFile.CoolingSystem.Root;

        /// <summary>
        /// The release number as written in the file (text or number), or null when missing.
        /// </summary>
        public string Version
        {
            get
            {
                var value = Root.GetFirstValueOrNull(VersionDesignator);
                return (value as TextValue)?.Value
                       ?? (value as NumericValue)?.Value?.ToString(CultureInfo.InvariantCulture);
            }
        }

        public IObjectGroup SimulationParameters =>
            Root.GetChildrenNamed(SimulationParametersDesignator).FirstOrDefault();

        /// <summary>
        /// All controller blocks of the file, at any depth, that the select function accepts.
        /// </summary>
        public IEnumerable<IObjectGroup> FindControllers(Func<IObjectGroup, bool> selectFunction)
        {
            return Root.Where(group => group.Designator == ControllerDesignator && selectFunction(group)).ToList();
        }

        /// <summary>
        /// The MEDIUM values below the given group (the whole file for null), e.g.
        /// "{K:WATER:Water50};50".
        /// </summary>
        public IEnumerable<string> FindAllMediaRecursively(IObjectGroup group)
        {
            return (group ?? Root)
                .SelectMany(g => g.GetValuesOf<TextValue>(MediumDesignator))
                .Select(value => value.Value)
                .Where(value => !string.IsNullOrEmpty(value))
                .ToList();
        }

        /// <summary>
        /// The directory that holds the data files of the given component type (e.g. "HM").
        /// </summary>
        public string GetComponentTypeDirectory(string componentType)
        {
            return GetDirectory(componentType, ComponentsFolder);
        }

        public string GetApplicationFolder(FolderType folderType)
        {
            switch (folderType)
            {
                case FolderType.CfdDataFiles:
                    return GetDirectory("CabinCFDs", "CabinCFDs");
                default:
                    throw new ArgumentOutOfRangeException(nameof(folderType));
            }
        }

        /// <summary>
        /// With PathDefinedByRoot = 0 the path stands in SCS_DIRECTORIES under the given key
        /// (relative paths against the file's folder). Otherwise, or when no path is given, the
        /// folder lies below the root: the parent of the folder holding the file, as in
        /// root\CoolingSystems\model.scs beside root\Components and root\CabinCFDs.
        /// </summary>
        private string GetDirectory(string key, string folderBelowRoot)
        {
            var fileDirectory = Path.GetDirectoryName(Path.GetFullPath(_scsFile.FileName)) ?? string.Empty;
            var directories = Root.GetChildrenNamed(DirectoriesDesignator).FirstOrDefault();
            if (directories?.GetFirstNumericValueOrNull(PathDefinedByRootDesignator)?.Value == 0d)
            {
                var path = directories.GetFirstTextValueOrNull(key)?.Value;
                if (!string.IsNullOrEmpty(path))
                {
                    return Path.Combine(fileDirectory, path);
                }
            }

            var rootDirectory = Path.GetDirectoryName(fileDirectory) ?? fileDirectory;
            return Path.Combine(rootDirectory, folderBelowRoot);
        }
    }
}
