using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// A horizontal line between the items of an SL ribbon menu.
    /// </summary>
    public class RibbonHorizontalSeparator : Border
    {
        public RibbonHorizontalSeparator()
        {
            Height = 1;
            Background = Brushes.LightGray;
        }
    }
}
