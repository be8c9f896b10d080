using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The expander of a row whose value has parts (a font, a brush, a chart's legend): its content is built on
    /// the first expansion (IsBuild), and ExpandedChanged tells of each opening and closing.
    /// </summary>
    public class PropertyGridExpander : Expander
    {
        /// <summary>
        /// True once the row has built the expander's content.
        /// </summary>
        public bool IsBuild { get; set; }

        public event RoutedEventHandler ExpandedChanged;

        protected override void OnExpanded()
        {
            base.OnExpanded();
            ExpandedChanged?.Invoke(this, new RoutedEventArgs());
        }

        protected override void OnCollapsed()
        {
            base.OnCollapsed();
            ExpandedChanged?.Invoke(this, new RoutedEventArgs());
        }
    }
}
