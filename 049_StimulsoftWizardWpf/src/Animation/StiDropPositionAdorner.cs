/*
 * Draws a thin horizontal bar over a tree view to mark where a dragged item will land. The adorner
 * owns one rectangle, which it measures, arranges and reports as its only visual child. The
 * rectangle is as wide as the tree was at construction and is filled with the theme's
 * selected-item brush. Callers call Show to attach the bar to the tree's adorner layer, SetOffset
 * to move it vertically, and Hide to detach it.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Stimulsoft.Wizard.Wpf.Animation
{
    public sealed class StiDropPositionAdorner : Adorner
    {        
        private Rectangle overrideElement;
        private double xOffset;
        private double yOffset;
        private AdornerLayer layer;

        public StiDropPositionAdorner(StiTreeView treeView)
            : base(treeView)
        {
            // Hit testing is off, so the bar never takes mouse or drag events that belong to the
            // tree items beneath it.
            IsHitTestVisible = false;
            Rectangle element = new Rectangle()
            {
                Width = treeView.ActualWidth,
                Height = 2,                
                StrokeThickness = 0,
                Fill = StiWpfV3ThemeHelper.Resources.GetListBoxItemSelected()
            };

            overrideElement = element;
        }

        public bool IsUp { get; set; }

        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            overrideElement.Measure(constraint);
            return overrideElement.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            overrideElement.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return overrideElement;
        }

        /// <summary>
        /// The translation is appended after the base transform, so the stored offsets move the bar
        /// relative to the tree's own position.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            return new GeneralTransformGroup
            {
                Children =
                {
                    base.GetDesiredTransform(transform),
                    new TranslateTransform(xOffset, yOffset),                    
                }
            };
        }

        /// <summary>
        /// Only a changed value updates the layer, which makes it query GetDesiredTransform again
        /// and move the bar. Before Show the layer is null, so the value is only stored.
        /// </summary>
        public void SetOffset(double yPos)
        {
            if (yOffset != yPos)
            {
                yOffset = yPos;
                UpdateLayer();
            }
        }

        private void UpdateLayer()
        {
            layer?.Update();
        }

        public void Show()
        {
            this.layer = AdornerLayer.GetAdornerLayer(AdornedElement);
            if (layer != null) 
                layer.Add(this);
        }

        /// <summary>
        /// Hide also drops the rectangle, so measuring or showing this instance again has nothing
        /// to draw; a new adorner is needed for the next drag.
        /// </summary>
        public void Hide()
        {
            layer?.Remove(this);
            this.layer = null;
            this.overrideElement = null;
        }
    }
}
