using System.Drawing;
using System.Windows.Media;
using Dordanor.Net.Utilities;

namespace Dordanor.Vellelio.SetupUtilityApp
{
    /// <summary>
    /// Gives the UAC shield shown on buttons whose action runs elevated.
    /// </summary>
    public static class UacShieldIconHelper
    {
        public static ImageSource GetUacIcon()
        {
            return SystemIcons.Shield.ToImageSource();
        }
    }
}
