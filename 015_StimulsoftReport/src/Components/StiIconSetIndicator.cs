using System.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the indicator that an icon-set condition puts on a text component: one icon (or a custom picture)
    /// at an alignment in the component.
    /// </summary>
    public class StiIconSetIndicator : StiIndicator
    {
        /// <summary>
        /// Gets or sets the icon of the set that the value falls on.
        /// </summary>
        public StiIcon Icon { get; set; } = StiIcon.None;

        /// <summary>
        /// Gets or sets the custom picture (its file bytes) drawn instead of the icon.
        /// </summary>
        public byte[] CustomIcon { get; set; }

        /// <summary>
        /// Gets or sets the size of the custom picture, if it is given.
        /// </summary>
        public Size? CustomIconSize { get; set; }

        /// <summary>
        /// Gets or sets where the icon stands in the component.
        /// </summary>
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleLeft;
    }
}
