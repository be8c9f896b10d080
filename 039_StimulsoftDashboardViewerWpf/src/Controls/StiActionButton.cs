/*
 * A square button pinned to the top-right corner of its container, 22 by 22 units, that starts
 * hidden. StiActionMenuItem reuses its size constant, and Tag1 holds an arbitrary object for the
 * code that handles the button.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls
{
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class StiActionButton : Button
    {
        #region Fields

        internal const int ButtonSize = 22;

        public object Tag1 { get; set; }

        #endregion

        #region Constructors
        public StiActionButton()
        {
            this.HorizontalAlignment = HorizontalAlignment.Right;
            this.VerticalAlignment = VerticalAlignment.Top;
            this.Width = ButtonSize;
            this.Height = ButtonSize;
            // Hidden, unlike Collapsed, still reserves the button's layout space, so showing it
            // later does not shift neighbouring content.
            this.Visibility = Visibility.Hidden;
        }
        #endregion
    }
}
