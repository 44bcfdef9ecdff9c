namespace DORDANOR.Common.Core.Globals
{
    /// <summary>
    /// Shared key/value store of global properties; see <see cref="GlobalPropertyProvider"/>.
    /// </summary>
    public interface IGlobalPropertyProvider
    {
    }
}
