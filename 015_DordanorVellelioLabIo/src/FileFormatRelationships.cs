/*
 * Turns a list of tuples, each tying a FileFormat to a file binding type, an importer type and a
 * loader type, into one lookup per role, which the factories read to pick the type to instantiate
 * for a format; Convert maps a binding back to its format by extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dordanor.VellelioLab.Io
{

    /// <summary>
    /// Represents the relationships between <see cref="FileFormat"/>s, <see cref="DORDANOR.VELLELIO.Lab.DataTypes.DataSource.FileBinding"/>', <see cref="Importer"/>s
    /// and <see cref="FileLoader"/>s.
    /// </summary>
    public class FileFormatRelationships : IFileFormatRelationships, IFileFormatConverter
    {
        public FileFormatRelationships(
            IReadOnlyList<Tuple<FileFormat, Type, Type, Type>> relationships)
        {
            SupportedFileFormats = relationships.Select(el => el.Item1);
            // ToDictionary throws on a repeated FileFormat, and because FileFormat keeps reference
            // equality, only the same instance counts as a repeat.
            SupportedFileBindingTypesPerFileFormat = relationships.ToDictionary(el => el.Item1, el => el.Item2);
            SupportedImporterTypesPerFileFormat = relationships.ToDictionary(el => el.Item1, el => el.Item3);
            SupportedLoaderTypesPerFileFormat = relationships.ToDictionary(el => el.Item1, el => el.Item4);
        }


        public IEnumerable<FileFormat> SupportedFileFormats { get; }

        public IReadOnlyDictionary<FileFormat, Type> SupportedFileBindingTypesPerFileFormat { get; }

        public IReadOnlyDictionary<FileFormat, Type> SupportedImporterTypesPerFileFormat { get; }

        public IReadOnlyDictionary<FileFormat, Type> SupportedLoaderTypesPerFileFormat { get; }

        public FileFormat Convert(DORDANOR.VELLELIO.Lab.DataTypes.DataSource.FileBinding fileBinding)
        {
            // Single throws unless exactly one format lists the extension, so two formats sharing
            // an extension break this while FileBindingFactory simply takes the first.
            return SupportedFileFormats.Single(el => el.SupportedFileExtensions.Contains(fileBinding.Source.Extension, StringComparer.OrdinalIgnoreCase));
        }
    }
}
