using Dordanor.Io.NeutralFile;

namespace Dordanor.Vellelio.Io.ScsFileAccess
{
    /// <summary>
    /// A VELLELIO cooling-system file (.scs), read as a neutral-file document.
    /// </summary>
    public class ScsFile
    {
        public ScsFile(string fileName)
        {
            FileName = fileName;
            CoolingSystem = Document.Load(fileName);
        }

        public string FileName { get; }

        /// <summary>
        /// The whole file; its root holds the version, the simulation parameters, the directory
        /// group and the component blocks.
        /// </summary>
        public Document CoolingSystem { get; }

        public void SaveAs(string fileName)
        {
            CoolingSystem.SaveTo(fileName);
        }
    }
}
