using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Win.Controls
{
    /// <summary>
    /// An empty gap of a fixed size between the items of a viewer bar.
    /// </summary>
    [ToolboxItem(false)]
    public class StiEmptySeparator : LabelItem
    {
        #region Properties
        /// <summary>
        /// Gets or sets the size of the gap.
        /// </summary>
        public Size FixedSize { get; set; } = new Size(3, 16);
        #endregion

        #region Methods
        public override void RecalcSize()
        {
            Bounds = new Rectangle(Bounds.Location, FixedSize);
        }

        public override void Paint(ItemPaintArgs e)
        {
        }
        #endregion
    }
}
