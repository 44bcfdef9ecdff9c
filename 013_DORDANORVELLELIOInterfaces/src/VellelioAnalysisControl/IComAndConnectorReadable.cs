namespace DORDANOR.VELLELIO.Interfaces.VellelioAnalysisControl
{
    /// <summary>
    /// Reads values both by COM description and by component connector.
    /// </summary>
    public interface IComAndConnectorReadable : IComReadable, IConnectorReadable
    {
    }
}
