using System;
using Unity;

namespace Dordanor.VellelioLab.Io
{
    public class FileLoaderFactory : IFileLoaderFactory
    {
        private readonly IUnityContainer            _unityContainer;
        private readonly IFileFormatRelationships _fileFormatRelationships;

        public FileLoaderFactory(IUnityContainer unityContainer, IFileFormatRelationships fileFormatRelationships)
        {
            _unityContainer             = unityContainer;
            _fileFormatRelationships = fileFormatRelationships;
        }

        /// <summary>
        /// Returns null for a format without a loader entry. The loader type needs a public
        /// constructor taking only the container.
        /// </summary>
        public IFileLoaderAsync Create(FileFormat fileFormat)
        {
            if (_fileFormatRelationships.SupportedLoaderTypesPerFileFormat.ContainsKey(fileFormat) == false)
            {
                return null;
            }

            return Activator.CreateInstance(_fileFormatRelationships.SupportedLoaderTypesPerFileFormat[fileFormat],
                            _unityContainer) as IFileLoaderAsync;
        }
    }
}
