using System;
using System.IO;
using System.Windows;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Data used in the save-image services.
    ///
    /// Can be used on both sides: as data model from the GUI side, as well as parameter data type of the core service.
    /// </summary>
    public class SaveImageDataModel
    {
        #region Fields

        private string _filename = string.Empty;


        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SaveImageDataModel ()
        {
            // Undefined until a Filename with a known extension is set.
            Format = ImageFormat.Undefined;
            ExactSize = false;
        }

        /// <summary>
        /// This constructor is used for the 'Get Image Data': Only the DesiredSize and the ExactSize is be evaluated by the core service.
        /// </summary>
        public SaveImageDataModel (ImageFormat format)
        {
            // ExactSize stays false and DesiredPageFormat stays Portrait, the first enum value,
            // because fields start at their defaults.
            Format = format;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The given file Format by the consumer of the service.
        /// </summary>
        public ImageFormat Format { get; private set; }

        /// <summary>
        /// Gets/sets the filename, the image gets saved to.
        ///
        /// The Format gets automatically updated on each Set.
        /// </summary>
        public string Filename {
            get { return _filename; }
            set
            {
                // The name is lower-cased before comparing and storing, so Filename always reads
                // back lower-case and the extension switch below needs only lower-case cases.
                string val = value.ToLower ();
                // Setting the same name again, in any letter case, skips UpdateFormat, so Format
                // stays as it was.
                if (val != _filename)
                {
                    _filename = val;
                    UpdateFormat ();
                }
            }
        }

        /// <summary>
        /// The stream, the image gets saved to.
        /// </summary>
        public Stream Stream { get; set; }

        /// <summary>
        /// Updates the file Format based on the filename <see cref="Filename"/>.
        ///
        /// Unknown file extensions are treated as ImageFormat.Undefined.
        /// </summary>
        private void UpdateFormat ()
        {
            // FileInfo throws on null, empty or invalid path characters, so a bad name fails the
            // setter before Format changes.
            var fi = new FileInfo (Filename);

            switch (fi.Extension)
            {
                case ".png":
                    Format = ImageFormat.Png;
                    return;
                // Only ".jpg" maps to Jpeg; ".jpeg", ".tiff" and any other spelling fall through
                // to Undefined.
                case ".jpg":
                    Format = ImageFormat.Jpeg;
                    return;
                case ".tif":
                    Format = ImageFormat.Tif;
                    return;
                case ".bmp":
                    Format = ImageFormat.Bmp;
                    return;
                default:
                    Format = ImageFormat.Undefined;
                    return;
            }
        }

        /// <summary>
        /// Gets/sets the desired size the image gets rendered.
        /// </summary>
        public Size DesiredSize { get; set; }

        /// <summary>
        /// Gets/sets the created size of the image after rendering. This is also the size of the saved image.
        /// </summary>
        public Size CreatedSize { get; set; }

        /// <summary>
        /// Gets/sets the desired page Format of the image if is saved as EMF image. Default is Portait.
        /// </summary>
        public PageFormat DesiredPageFormat { get; set; }


        /// <summary>
        /// Gets/sets the ExactSize flag.
        ///
        /// If set to true, the rendering has to create image of exactly this "DesiredSize".
        /// </summary>
        public bool ExactSize { get; set; }

        #endregion

        #region Public enums for the format definition of the image file

        /// <summary>
        /// Enumeration of the possible page formats.
        /// </summary>
        public enum PageFormat
        {
            Portrait,
            Landscape,
            Undefined,
        }
        /// <summary>
        /// Enumeration of the possible image formats.
        /// </summary>
        public enum ImageFormat
        {
            Png,
            Jpeg,
            Bmp,
            Tif,
            Undefined,
        }

        #endregion
    }

}
