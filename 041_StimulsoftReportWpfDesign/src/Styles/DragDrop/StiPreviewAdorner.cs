/*
 * Shows a semi-transparent copy of a node's image that follows the pointer during a drag, moved by
 * changing the base adorner's translation.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign.Styles.DragDrop
{
    [System.ComponentModel.DesignTimeVisible(false)]
    internal sealed class StiPreviewAdorner : StiAdorner
    {
        public StiPreviewAdorner(FrameworkElement adornedElement, Image nodeImage) : base(adornedElement)
        {
            var bi = new Image
            {
                Width = nodeImage.Width,
                Height = nodeImage.Height,
                Stretch = nodeImage.Stretch,
                Opacity = 0.75,
                Source = nodeImage.Source
            };

            this.overrideElement = bi;
        }

        public void SetOffset(double xPos, double yPos)
        {
            // An unchanged position returns early without touching the layer.
            if (this.xOffset == xPos && this.yOffset == yPos) return;

            this.xOffset = xPos;
            this.yOffset = yPos;

            // While the adorner is hidden, the offset is only stored and the layer is not
            // refreshed.
            if (this.IsVisibleAdorner)
            {
                this.UpdateLayer();
            }
        }
    }
}
