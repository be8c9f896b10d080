/*
 * Draws a 2-pixel green bar as wide as a tree node, marking whether a dragged style lands above or
 * below that node.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign.Styles.DragDrop
{
    [System.ComponentModel.DesignTimeVisible(false)]
    internal sealed class StiDropPositionAdorner : StiAdorner
    {
        public StiDropPositionAdorner(StiTreeViewItem node, StiStylesDragDropAction.DropPosition pos) : base(node)
        {
            // Visible as soon as it is shown, unlike the transparent default of the base class.
            this.Opacity = 1;

            // Group nodes carry a string Tag and get the Down bar at a fixed 23; a style node with
            // ActualHeight 20 gets 19.
            if (node.Tag is string)
            {
                this.yOffset = (pos == StiStylesDragDropAction.DropPosition.Up ? -1 : 23);
            }
            else
            {
                this.yOffset = (pos == StiStylesDragDropAction.DropPosition.Up ? -1 : node.ActualHeight - 1);
            }

            var r = new Rectangle
            {
                Width = node.ActualWidth,
                Height = 2,
                StrokeThickness = 0,
                Fill = Brushes.Green
            };

            this.overrideElement = r;
        }
    }
}
