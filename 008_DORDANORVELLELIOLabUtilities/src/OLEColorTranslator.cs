/*
 * Converts between OLE colour integers and WPF colours. Red sits in the lowest byte, green in the
 * next and blue in the third; the top byte is ignored. For example, R=0x12, G=0x34, B=0x56 gives
 * 0x563412.
 */
using System.Windows.Media;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public static class OLEColorTranslator
    {
        const int RedShift = 0;
        const int GreenShift = 8;
        const int BlueShift = 16;

        public static Color FromOle(this int oleColor)
        {
            return Color.FromRgb((byte)((oleColor >> OLEColorTranslator.RedShift) & 0xFF),
                                 (byte)((oleColor >> OLEColorTranslator.GreenShift) & 0xFF),
                                 (byte)((oleColor >> OLEColorTranslator.BlueShift) & 0xFF));
        }

        public static int ToOle(Color wpfColor)
        {
            return 0
              | wpfColor.R << OLEColorTranslator.RedShift
              | wpfColor.G << OLEColorTranslator.GreenShift
              | wpfColor.B << OLEColorTranslator.BlueShift
              ;
        }

    }

}
