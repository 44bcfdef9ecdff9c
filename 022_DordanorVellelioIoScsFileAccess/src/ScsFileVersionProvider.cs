namespace Dordanor.Vellelio.Io.ScsFileAccess
{
    /// <summary>
    /// Gives the VELLELIO release a cooling-system file was written with, e.g. "131000".
    /// </summary>
    public class ScsFileVersionProvider
    {
        public ScsFileVersionProvider(string fileName)
        {
            Version = new ScsFileAnalyzer(new ScsFile(fileName)).Version;
        }

        public string Version { get; }
    }
}
