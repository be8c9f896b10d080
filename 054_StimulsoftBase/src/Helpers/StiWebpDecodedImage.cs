namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// Holds the pixels of a decoded WebP image, four bytes a pixel, with its size.
    /// </summary>
    internal sealed class StiWebpDecodedImage
    {
        #region Properties
        public byte[] Pixels { get; }

        public int Width { get; }

        public int Height { get; }
        #endregion

        #region Methods
        public StiWebpDecodedImage(byte[] pixels, int width, int height)
        {
            this.Pixels = pixels;
            this.Width = width;
            this.Height = height;
        }
        #endregion
    }
}
