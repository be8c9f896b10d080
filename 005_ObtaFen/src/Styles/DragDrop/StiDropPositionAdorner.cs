using Stimulsoft.Report.Wpf.ControlsV2;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ObtaFen.Styles.DragDrop
{
    [DesignTimeVisible(false)]
    internal sealed class StiDropPositionAdorner : StiAdorner
    {
        #region Methods
        public StiDropPositionAdorner(System.Windows.Controls.TreeViewItem node, StiStylesDragDropAction.DropPosition pos)
            : base(node)
        {
            // Visible at once, unlike the transparent base default.
            base.Opacity = 1.0;

            // Group nodes (string tags) place the lower line at a fixed 23. Style nodes use their
            // actual height minus 1, so the line straddles the bottom edge, as -1 straddles the
            // top.
            if (node.Tag is string)
                this.yOffset = pos == StiStylesDragDropAction.DropPosition.Up ? -1 : 23;
            else
                this.yOffset = pos == StiStylesDragDropAction.DropPosition.Up ? -1.0 : node.ActualHeight - 1;

            this.overrideElement = new Rectangle()
            {
                Width = node.ActualWidth,
                Height = 2.0,
                StrokeThickness = 0.0,
                Fill = Brushes.Green
            };
        }
        #endregion
    }
}
