using System;
using System.Linq;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;

namespace Dordanor.VellelioLab.Io
{
    public class FileBindingFactory : IFileBindingFactory
    {
        private readonly IFileFormatRelationships _fileFormatRelationships;


        public FileBindingFactory(IFileFormatRelationships fileFormatRelationships)
        {
            _fileFormatRelationships = fileFormatRelationships;
        }


        /// <summary>
        /// Returns null when no supported format lists the file's extension. Extensions are
        /// compared as Path.GetExtension returns them, with the leading dot, ignoring case.
        /// </summary>
        public FileBinding Create(string filename)
        {
            var fileExtension = System.IO.Path.GetExtension(filename);

            var fileFormat =
                _fileFormatRelationships.SupportedFileFormats.FirstOrDefault(
                    el => el.SupportedFileExtensions.Contains(fileExtension, StringComparer.OrdinalIgnoreCase));

            if (fileFormat == null)
            {
                return null;
            }

            // The binding type must have a public constructor taking the file name as its only
            // argument.
            return Activator.CreateInstance(_fileFormatRelationships.SupportedFileBindingTypesPerFileFormat[fileFormat], filename)
                as FileBinding;
        }
    }
}
