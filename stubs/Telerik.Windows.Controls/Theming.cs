// Stand-in for Telerik's theming (StyleManager, Windows8Theme, Office_BlueTheme, Windows8Palette,
// Office2013Palette). These stand-in controls draw with the plain WPF styles, so a theme is only
// held as the application's choice and a palette is a freezable holder.
using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>Holds the theme the application chose for the Telerik controls.</summary>
    public static class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }
    }

    /// <summary>A named theme.</summary>
    public abstract class Theme
    {
    }

    public class Windows8Theme : Theme
    {
    }

    public class Office_BlueTheme : Theme
    {
    }

    /// <summary>The colour palette of the Windows8 theme; freezing it makes it read-only.</summary>
    public class Windows8Palette : Freezable
    {
        public static Windows8Palette Palette { get; } = new Windows8Palette();

        protected override Freezable CreateInstanceCore() => new Windows8Palette();
    }

    /// <summary>The colour palette of the Office2013 theme; freezing it makes it read-only.</summary>
    public class Office2013Palette : Freezable
    {
        public static Office2013Palette Palette { get; } = new Office2013Palette();

        protected override Freezable CreateInstanceCore() => new Office2013Palette();
    }
}
