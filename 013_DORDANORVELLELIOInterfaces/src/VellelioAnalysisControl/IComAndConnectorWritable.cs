namespace DORDANOR.VELLELIO.Interfaces.VellelioAnalysisControl
{
    /// <summary>
    /// Writes values both by COM description and by component connector.
    /// </summary>
    public interface IComAndConnectorWritable : IComWritable, IConnectorWriteable
    {
    }
}
