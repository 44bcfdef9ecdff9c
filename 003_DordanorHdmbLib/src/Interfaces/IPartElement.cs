/*
 * Contract for an element identified by a read-only string Id.
 */
namespace Dordanor.HdmbLib.Interfaces
{
    public interface IPartElement
    {
        string Id { get; }
    }
}
