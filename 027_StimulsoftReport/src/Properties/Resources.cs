/*
 * Serves bitmaps by name through static read-only properties. Each property builds a new blank 16
 * by 16 pixel System.Drawing Bitmap every time it is read. No state is kept between reads, and
 * reads may come in any order.
 */
using System.Drawing;

namespace Stimulsoft.Report.Design.Properties
{
    /// <summary>
    /// The pictures of the designer's own resources that its forms ask for by name (the gauge editor's menu items). The pictures
    /// are not in the tree: blank placeholders of their size.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// The property body runs on each read, so two reads return two distinct Bitmap objects,
        /// and pixels drawn on one never show in the other.
        /// </summary>
        internal static Bitmap BarRangeList => new Bitmap(16, 16);
        internal static Bitmap Linear_Range => new Bitmap(16, 16);
        internal static Bitmap StateIndicatorFilter => new Bitmap(16, 16);
        internal static Bitmap TickCustomValue => new Bitmap(16, 16);
        /// <summary>
        /// Callers must use the lower-case, underscore spellings exactly as written.
        /// </summary>
        internal static Bitmap linear_bar => new Bitmap(16, 16);
        internal static Bitmap linear_maker => new Bitmap(16, 16);
        internal static Bitmap linear_range_list => new Bitmap(16, 16);
        internal static Bitmap linear_scale => new Bitmap(16, 16);
        internal static Bitmap linear_tick_label_custom => new Bitmap(16, 16);
        internal static Bitmap linear_tick_label_major => new Bitmap(16, 16);
        internal static Bitmap linear_tick_label_minor => new Bitmap(16, 16);
        internal static Bitmap linear_tick_mark_custom => new Bitmap(16, 16);
        internal static Bitmap linear_tick_mark_major => new Bitmap(16, 16);
        internal static Bitmap linear_tick_mark_minor => new Bitmap(16, 16);
        internal static Bitmap needle => new Bitmap(16, 16);
        internal static Bitmap radial_bar => new Bitmap(16, 16);
        internal static Bitmap radial_marker => new Bitmap(16, 16);
        internal static Bitmap radial_range => new Bitmap(16, 16);
        internal static Bitmap radial_range_list => new Bitmap(16, 16);
        internal static Bitmap radial_scale => new Bitmap(16, 16);
        internal static Bitmap radial_tick_label_custom => new Bitmap(16, 16);
        internal static Bitmap radial_tick_label_major => new Bitmap(16, 16);
        internal static Bitmap radial_tick_label_minor => new Bitmap(16, 16);
        internal static Bitmap radial_tick_mark_custom => new Bitmap(16, 16);
        internal static Bitmap radial_tick_mark_major => new Bitmap(16, 16);
        internal static Bitmap radial_tick_mark_minor => new Bitmap(16, 16);
        internal static Bitmap state_indicator => new Bitmap(16, 16);
        /// <summary>
        /// The last member follows the same rule: a fresh 16 by 16 image on every read.
        /// </summary>
        internal static Bitmap state_indicator_linear => new Bitmap(16, 16);
    }
}
