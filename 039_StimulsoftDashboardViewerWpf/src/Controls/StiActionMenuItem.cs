/*
 * A menu item laid out like StiActionButton: pinned to the top-right corner and sized from its
 * ButtonSize constant, so both controls stay the same 22 units square.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls
{
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class StiActionMenuItem : MenuItem
    {
        public StiActionMenuItem()
        {
            this.HorizontalAlignment = HorizontalAlignment.Right;
            this.VerticalAlignment = VerticalAlignment.Top;
            this.Width = StiActionButton.ButtonSize;
            this.Height = StiActionButton.ButtonSize;
        }
    }
}
