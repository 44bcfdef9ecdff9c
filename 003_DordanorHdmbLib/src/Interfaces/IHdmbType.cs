/*
 * Type contract: static and dynamic group definitions plus a settable System.Drawing Icon.
 */
using System.Drawing;

namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbType : IHdmbBaseType
    {
        IHdmbGroup StaticValues { get; }
        IHdmbGroup DynamicValues { get; }
        Icon Icon { get; set; }
    }
}
