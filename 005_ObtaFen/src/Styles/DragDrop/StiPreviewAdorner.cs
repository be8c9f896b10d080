/*
 * Shows a faded copy of a dragged node's image that follows the pointer; SetOffset moves it by
 * changing the base offsets.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Styles.DragDrop
{
    [DesignTimeVisible(false)]
    internal sealed class StiPreviewAdorner : StiAdorner
    {
        #region Methods
        public StiPreviewAdorner(FrameworkElement adornedElement, Image nodeImage)
            : base(adornedElement)
        {
            // The new Image shares the node image's source, size and stretch, drawn at 75%
            // opacity.
            this.overrideElement = new Image
            {
                Width = nodeImage.Width,
                Height = nodeImage.Height,
                Opacity = 0.75,
                Stretch = nodeImage.Stretch,
                Source = nodeImage.Source
            };
        }

        public void SetOffset(double xPos, double yPos)
        {
            // Unchanged positions return early, and the layer is asked to update only while the
            // adorner is shown.
            if (this.xOffset == xPos && this.yOffset == yPos) return;

            this.xOffset = xPos;
            this.yOffset = yPos;

            if (this.IsVisibleAdorner)
                UpdateLayer();
        }
        #endregion
    }
}
