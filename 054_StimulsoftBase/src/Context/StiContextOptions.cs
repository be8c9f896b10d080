namespace Stimulsoft.Base.Context
{
    #region StiContextOptions
    /// <summary>
    /// The settings a StiContext is made with.
    /// </summary>
    public class StiContextOptions
    {
        #region Properties
        public bool IsFixedResolution { get; set; }

        public bool IsFixedSize { get; set; }

        public bool IsPrinting { get; set; }

        /// <summary>
        /// Sizes that the drawing code computes (gaps, font sizes, node widths) are multiplied by it.
        /// </summary>
        public float Zoom { get; set; } = 1f;
        #endregion

        public StiContextOptions(bool isFixedResolution, bool isFixedSize, bool isPrinting, float zoom)
        {
            this.IsFixedResolution = isFixedResolution;
            this.IsFixedSize = isFixedSize;
            this.IsPrinting = isPrinting;
            this.Zoom = zoom;
        }
    }
    #endregion
}
