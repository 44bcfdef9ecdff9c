/*
 * Supplies the current comparer settings, either as a settings object or as an XML document.
 */
using System.Xml.Linq;

namespace HdmbComparer.Configuration
{
    public interface IComparerSettingsProvider
    {
        HdmbComparerSettings GetCurrentHdmbComparerSettings();

        XDocument GetCurrentHdmbComparerSettingsAsDocument();
    }
}
