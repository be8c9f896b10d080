namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// Plain data holder with no validation; any property, including the icon byte arrays, may be
    /// null. The six icons cover 16 and 32 pixel sizes at 100, 150 and 200 percent display scale.
    /// </summary>
    public sealed class StiCustomMapInfo
    {
        #region Properties
        /// <summary>
        /// Gets or sets name of the map.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets JSON Map Data.
        /// </summary>
        public byte[] JsonData { get; set; }

        /// <summary>
        /// Gets or sets the Custom Map Image with a size 16x16, 100% scale.
        /// </summary>
        public byte[] Icon16_100 { get; set; }

        /// <summary>
        /// Gets or sets the Custom Map Image with a size 16x16, 150% scale.
        /// </summary>
        public byte[] Icon16_150 { get; set; }

        /// <summary>
        /// Gets or sets the Custom Map Image with a size 16x16, 200% scale.
        /// </summary>
        public byte[] Icon16_200 { get; set; }

        /// <summary>
        /// Gets or sets the Custom Map Image with a size 32x32, 100% scale.
        /// </summary>
        public byte[] Icon32_100 { get; set; }

        /// <summary>
        /// Gets or sets the Custom Map Image with a size 32x32, 150% scale.
        /// </summary>
        public byte[] Icon32_150 { get; set; }

        /// <summary>
        /// Gets or sets the Custom Map Image with a size 32x32, 200% scale.
        /// </summary>
        public byte[] Icon32_200 { get; set; }
        #endregion
    }
}
