/*
 * Holds one icon resource: its name, the logical width and height it should be shown at, the PNG
 * stream to decode, and a slot for the decoded bitmap, which StiSetupImages fills on first use.
 */
using System.IO;
using System.Windows.Media.Imaging;

namespace Stimulsoft.App.Setup.Images
{
    /// <summary>
    /// Represents a scaled image.
    /// </summary>
    public sealed class StiScaleImage
    {
        #region Properties
        public string Name { get; }

        public int Width { get; }

        public int Height { get; }

        internal Stream Stream { get; set; }

        internal BitmapImage Image { get; set; }

        internal BitmapImage GrayscaleImage { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Width and hidth are logical display units; the pixel size of the image in the stream may
        /// be larger.
        /// </summary>
        public StiScaleImage(string name, int width, int hidth, Stream stream)
        {
            this.Name = name;
            this.Width = width;
            this.Height = hidth;
            this.Stream = stream;            
        }

        #endregion
    }
}
