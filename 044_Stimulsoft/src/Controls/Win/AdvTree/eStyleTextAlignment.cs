using System.Drawing;

namespace Stimulsoft.Controls.Win.AdvTree
{
    /// <summary>
    /// Defines text alignment of a style.
    /// </summary>
    public enum eStyleTextAlignment
    {
        /// <summary>
        /// Values equal StringAlignment members, so casting between both types preserves alignment.
        /// </summary>
        Near = StringAlignment.Near,
        Center = StringAlignment.Center,
        Far = StringAlignment.Far
    }
}
