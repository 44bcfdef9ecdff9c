/*
 * Converts a System.Drawing Icon into a WPF ImageSource by way of a GDI bitmap handle, then frees
 * that handle through the imported DeleteObject function.
 */
using System;
using System.ComponentModel;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Dordanor.Net.Utilities
{
    public static class IconUtilities
    {
        public static ImageSource ToImageSource(this System.Drawing.Icon icon)
        {
            var bitmap = icon.ToBitmap();
            // GetHbitmap creates a new GDI bitmap that the caller owns and must release with
            // DeleteObject.
            var hBitmap = bitmap.GetHbitmap();

            var Result = Imaging.CreateBitmapSourceFromHBitmap(
                hBitmap,
                IntPtr.Zero,
                System.Windows.Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());

            // Because the import sets SetLastError, the parameterless Win32Exception reports the
            // error code of the failed delete.
            if (!DeleteObject(hBitmap))
            {
                throw new Win32Exception();
            }

            bitmap.Dispose();

            return Result;
        }

        /// <summary>
        /// Delete function imported from GDI32.Dll
        /// </summary>
        /// <param name="hObject">The object to be deleted</param>
        /// <returns>Returns true or false indicating the result.</returns>
        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "DeleteObject", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}
