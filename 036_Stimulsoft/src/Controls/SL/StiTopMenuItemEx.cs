using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// The drop-down list of a StiMenuEx: its items (StiMenuItemEx, separators) one under the other, the first
    /// column (FirstColumnWidth) kept for the items' check marks and images.
    /// </summary>
    public class StiTopMenuItemEx : ItemsControl
    {
        public double FirstColumnWidth { get; set; }

        /// <summary>
        /// The menu button that shows this list; an item's click closes its popup.
        /// </summary>
        public StiMenuEx DropDownButton { get; set; }
    }
}
