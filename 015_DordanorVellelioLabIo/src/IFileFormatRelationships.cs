using System;
using System.Collections.Generic;
using DORDANOR.VELLELIO.Lab.DataTypes;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;

namespace Dordanor.VellelioLab.Io
{
    /// <summary>
    /// Defines the relationships between a <see cref="FileFormat"/> and 
    /// the corresponding specific file format related objects.
    /// For one fileformat these objects are:<br/>
    /// - a <see cref="FileBinding"/> representing the
    /// imported file (excel data, excel template, system input file, *.kuc file) <br/>
    /// - an <see cref="IImporter"/> that imports the specific file format<br/>
    /// - and an <see cref="IFileLoaderAsync"/> which asynchronously loads 
    /// the <see cref="VizDocument"/> object from the specific file format (which is then stored in a *.kuc project file).
    /// These objects are related through the <see cref="FileFormat"/> enum.
    /// </summary>
    public interface IFileFormatRelationships
    {
        /// <summary>
        /// Gets a collection of file formats which are supported by the application.
        /// </summary>
        IEnumerable<FileFormat> SupportedFileFormats { get; }

        /// <summary>
        /// Returns a dictionary which maps one file format to the <see cref="Type"/> of the corresponding 
        /// <see cref="FileBinding"/>.
        /// </summary>
        IReadOnlyDictionary<FileFormat, Type> SupportedFileBindingTypesPerFileFormat { get; }

        /// <summary>
        /// Returns a dictionary which maps one file format to the <see cref="Type"/> of the corresponding 
        /// <see cref="IImporter"/>.
        /// </summary>
        IReadOnlyDictionary<FileFormat, Type> SupportedImporterTypesPerFileFormat { get; }

        /// <summary>
        /// Returns a dictionary which maps one file format to the <see cref="Type"/> of the corresponding 
        /// <see cref="IFileLoaderAsync"/>.
        /// </summary>
        IReadOnlyDictionary<FileFormat, Type> SupportedLoaderTypesPerFileFormat { get; }
    }
}
