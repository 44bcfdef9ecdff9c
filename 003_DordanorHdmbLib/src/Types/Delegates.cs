/*
 * Callback signatures with no result; AddSaveTaskHandler is internal and takes an HdmbComponent.
 */
namespace Dordanor.HdmbLib.Types
{
    public delegate void LockItHandler();
    internal delegate void AddSaveTaskHandler(HdmbComponent comp);
    public delegate void ModifiedHandler();    
}
