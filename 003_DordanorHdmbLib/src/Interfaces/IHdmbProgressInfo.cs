/*
 * Contract for a receiver of percentage-plus-message progress updates.
 */
namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbProgressInfo
    {
        void HdmbProgressInfo(int percentage, string msg);
    }
}
