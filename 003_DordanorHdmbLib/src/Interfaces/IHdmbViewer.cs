/*
 * Viewer contract taking a path and a data file name to display.
 */
namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbViewer
    {
        void DisplayDX(string pathnameToDx, string dataFileName);
    }
}
