namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// Calculates Reynolds numbers for a pressure difference model (see IPressureDifferenceModelFactory).
    /// </summary>
    public interface IReynoldsCalculator
    {
    }
}
