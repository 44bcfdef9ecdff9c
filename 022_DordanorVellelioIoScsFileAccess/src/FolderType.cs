namespace Dordanor.Vellelio.Io.ScsFileAccess
{
    /// <summary>
    /// Application folders a cooling system refers to.
    /// </summary>
    public enum FolderType
    {
        CfdDataFiles,
    }
}
