/*
 * Creates the importer for a format by looking up its registered type and instantiating it with
 * the container and the format, returning null for unregistered formats.
 */
using System;
using Unity;

namespace Dordanor.VellelioLab.Io
{
    public class ImporterFactory : IImporterFactory
    {
        private readonly IUnityContainer _unityContainer;
        private readonly IFileFormatRelationships _fileFormatRelationships;

        public ImporterFactory(IUnityContainer unityContainer, IFileFormatRelationships fileFormatRelationships)
        {
            _unityContainer             = unityContainer;
            _fileFormatRelationships    = fileFormatRelationships;
        }


        public IImporter Create(FileFormat fileFormat)
        {
            if (_fileFormatRelationships.SupportedImporterTypesPerFileFormat.ContainsKey(fileFormat) == false)
            {
                return null;
            }

            // The importer type needs a public constructor taking (IUnityContainer, FileFormat); a
            // type not implementing IImporter yields null.
            return Activator.CreateInstance(_fileFormatRelationships.SupportedImporterTypesPerFileFormat[fileFormat], _unityContainer, fileFormat)
                as IImporter;
        }
    }
}
