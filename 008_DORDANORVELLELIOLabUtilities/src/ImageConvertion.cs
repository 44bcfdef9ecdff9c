/*
 * Turns System.Drawing icons and bitmaps into WPF ImageSources by saving them to memory and
 * decoding the bytes with BitmapImage. It also parses brushes from XAML text, falling back to
 * black on parse errors. IsPressedButton copies the button's built-in pressed state into its own
 * property, which binds two ways by default.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using DrawingImage = System.Drawing.Image;
using DrawingColor = System.Drawing.Color;
using System.Windows.Markup;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class ImageConvertion
    {
        // convert an icon into an image that WPF can display
        public static ImageSource ImageSourceFromIcon(System.Drawing.Icon img)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                img.Save(stream);
                BitmapImage source = new BitmapImage();
                source.BeginInit();
                // The bytes are copied into a second stream that is not disposed, so the
                // BitmapImage keeps a live source after the using block closes the first stream.
                source.StreamSource = new MemoryStream(stream.ToArray());
                source.EndInit();
                return source;
            }
        }

        // convert an image file into an image that WPF can display
        public static ImageSource ImageSourceFromBitmap(System.Drawing.Bitmap img)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // Saved as GIF, so the result holds at most 256 colours per frame.
                img.Save(stream, System.Drawing.Imaging.ImageFormat.Gif);
                BitmapImage source = new BitmapImage();
                source.BeginInit();
                source.StreamSource = new MemoryStream(stream.ToArray());
                source.EndInit();
                return source;
            }
        }

        // Xaml -> Brush, for gradients etc.
        public static System.Windows.Media.Brush BrushFromXaml(string xaml)
        {
            System.Windows.Media.Brush brush;
            try
            {
                // If the XAML parses to something other than a Brush, the cast yields null. Only a
                // thrown exception leads to the black fallback.
                brush = XamlReader.Parse(xaml) as Brush;
            }
            catch (Exception)
            {
                brush = Brushes.Black;
            }
            return brush;

        }


    }

    /// <summary>
    /// A button which exposes its pressed state as a dependency property
    /// that binds two-way by default
    /// </summary>
    public class IsPressedButton : System.Windows.Controls.Button
    {
        // Dependency Property
        public static readonly System.Windows.DependencyProperty IsPressedProperty =
    System.Windows.DependencyProperty.Register("IsPressed", typeof(bool), typeof(IsPressedButton),
    new System.Windows.FrameworkPropertyMetadata(false, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool IsPressed
        {
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }


        protected override void OnIsPressedChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            base.OnIsPressedChanged(e);
            // Inside this class IsPressed names the registered property, so each change of the
            // base pressed state is mirrored into a bindable value.
            IsPressed = (bool)e.NewValue;
        }

    }


}
