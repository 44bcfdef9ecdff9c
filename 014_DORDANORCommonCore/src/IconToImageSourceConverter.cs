/*
 * One-way WPF converter that turns a System.Drawing.Icon into a BitmapSource built from the icon's
 * handle; any other value converts to null.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace DORDANOR.Common.Core
{
  public class IconToImageSourceConverter : IValueConverter
  {

    #region IValueConverter Members

    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value is Icon icon)
      {
        // Int32Rect.Empty takes the whole icon, and FromEmptyOptions keeps its own size.
        return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
      }
      else
      {
        return null;
      }
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Converting back is not implemented; bindings must be one-way.
      throw new System.NotImplementedException();
    }

    #endregion IValueConverter Members
  }
}
