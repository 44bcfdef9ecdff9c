/*
 * Two document states: Ok, the default zero value, and Corrupt.
 */
namespace Dordanor.HdmbLib.Types
{
    public enum HdmbDocumentState
    {
        Ok,
        Corrupt
    }
}
