/*
 * Delegate signatures for progress (percentage and message), plain message and file-update
 * notifications.
 */
namespace Dordanor.HdmbLib.Interfaces
{
    public delegate void HdmbProgressInfoEventHandler(int percentage, string msg);
    public delegate void HdmbMessageEventHandler(string msg);
    public delegate void HdmbFileUpdateEventHandler(string filename);
}
