namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Defines that the text component can change height in accordance with the content.
    /// </summary>
    public interface IStiGrowToHeight
    {
        #region Properties
        /// <summary>
        /// Gets or sets a value, allowing increasing height of the text component in accordance with the content.
        /// </summary>
        /// <value>A value, which allows changing height in accordance with the content.</value>
        bool GrowToHeight { get; set; }
        #endregion
    }
}
