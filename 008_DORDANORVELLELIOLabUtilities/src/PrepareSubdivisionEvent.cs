/*
 * Declares the subdivision-preparation event signature and the subdivision directions, where zero
 * means undivided.
 */
namespace DORDANOR.VELLELIO.Lab.Utilities
{
	public delegate void PrepareSubDivideEvent(object sender, PrepareSubDivideEventArgs args);

    
    public enum SubdivisionDirection
    {
        undivided = 0,
        vertical  = 1,
        horizontal  = 2,
        verticalReversed  = 3,
        horizontalReversed = 4,
    }
}
