/*
 * Contract for a receiver of plain text messages.
 */
namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbMessage
    {
        void HdmbMessage(string msg);
    }
}
