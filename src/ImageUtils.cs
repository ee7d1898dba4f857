using System;
using System.Drawing;

namespace FTM.Shared
{
    /// <summary>
    /// Image helpers.
    /// </summary>
    public static class ImageUtils
    {
        /// <summary>
        /// The largest width or height of a thumbnail.
        /// </summary>
        private const int ThumbnailSize = 128;

        /// <summary>
        /// A thumbnail of the picture in a file, no larger than ThumbnailSize either way; null when
        /// the file can't be read as a picture.
        /// </summary>
        public static Bitmap CreateThumbnail(string fileName)
        {
            try
            {
                using (Image image = Image.FromFile(fileName))
                {
                    double scale = Math.Min(1.0, (double)ThumbnailSize / Math.Max(image.Width, image.Height));
                    return new Bitmap(image,
                        Math.Max(1, (int)Math.Round(image.Width * scale)),
                        Math.Max(1, (int)Math.Round(image.Height * scale)));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
