/*
 * Parameterless delegate returning a long version value on request.
 */
namespace Dordanor.HdmbLib.Interfaces
{
    public delegate long PostProcessorVersionProvider();
}
