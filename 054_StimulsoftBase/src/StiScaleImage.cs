using System.IO;

namespace Stimulsoft.Base
{
    /// <summary>
    /// An icon drawn for the current screen scale: its name, the size at which it is laid out and
    /// the PNG data of the drawn picture.
    /// </summary>
    public class StiScaleImage
    {
        #region Properties
        public string Name { get; }

        /// <summary>
        /// Gets the width at which the image is laid out, in unscaled units.
        /// </summary>
        public int Width { get; }

        /// <summary>
        /// Gets the height at which the image is laid out, in unscaled units.
        /// </summary>
        public int Height { get; }

        /// <summary>
        /// Gets the width of the picture before it was fitted to the layout size.
        /// </summary>
        public int OriginalWidth { get; }

        /// <summary>
        /// Gets the height of the picture before it was fitted to the layout size.
        /// </summary>
        public int OriginalHeight { get; }

        /// <summary>
        /// Gets a value which shows whether the image follows the colors of the theme.
        /// </summary>
        public bool IsThemeIcon { get; }

        private byte[] streamBuffer;
        /// <summary>
        /// Gets the PNG data of the picture; read from Stream on first use when the image was made
        /// from a stream.
        /// </summary>
        public byte[] StreamBuffer
        {
            get
            {
                if (streamBuffer == null && Stream != null)
                {
                    var position = Stream.CanSeek ? Stream.Position : 0;
                    if (Stream.CanSeek) Stream.Position = 0;

                    using (var memory = new MemoryStream())
                    {
                        Stream.CopyTo(memory);
                        streamBuffer = memory.ToArray();
                    }

                    if (Stream.CanSeek) Stream.Position = position;
                }
                return streamBuffer;
            }
        }

        /// <summary>
        /// Gets the stream that holds the PNG data; a new stream over StreamBuffer when the image
        /// was made from bytes.
        /// </summary>
        public Stream Stream { get; private set; }

        /// <summary>
        /// Gets or sets the WPF picture made from this image (an ImageSource), kept by the WPF image
        /// helper so that it is made once.
        /// </summary>
        public object WpfImage { get; set; }

        /// <summary>
        /// Gets or sets the grayscale WPF picture made from this image, kept like WpfImage.
        /// </summary>
        public object WpfGrayscaleImage { get; set; }
        #endregion

        #region Constructors
        public StiScaleImage(string name, int width, int height, Stream stream)
        {
            this.Name = name;
            this.Width = width;
            this.Height = height;
            this.OriginalWidth = width;
            this.OriginalHeight = height;
            this.Stream = stream;
        }

        public StiScaleImage(string name, int width, int height, int defaultWidth, int defaultHeight, byte[] buffer)
            : this(name, width, height, defaultWidth, defaultHeight, false, buffer)
        {
        }

        public StiScaleImage(string name, int originalWidth, int originalHeight, int defaultWidth, int defaultHeight, bool isThemeIcon, byte[] buffer)
        {
            this.Name = name;
            this.OriginalWidth = originalWidth;
            this.OriginalHeight = originalHeight;
            this.Width = defaultWidth;
            this.Height = defaultHeight;
            this.IsThemeIcon = isThemeIcon;
            this.streamBuffer = buffer;
            this.Stream = buffer != null ? new MemoryStream(buffer, false) : null;
        }
        #endregion
    }
}
