/*
 * Shows a green horizontal line ending in a right-arrow image as a marker over an adorned element.
 * It starts hidden. Show places it at a vertical offset and makes it visible, Hide hides it again,
 * and each call refreshes the adorner layer so GetDesiredTransform picks up the current position.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.TaskScheduler.UI.Adorners
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiPositionActionAdorner : Adorner
    {
        #region Fields
        private Grid panel;
        private double topOffset;
        private Point defOffset;
        #endregion

        #region Properties
        protected override int VisualChildrenCount => 1;
        #endregion

        #region Methods        
        public StiPositionActionAdorner(UIElement adornedElement, Point defOffset) : base(adornedElement)
        {
            // defOffset is a fixed shift applied to every position; Show only adds a vertical
            // amount on top of it.
            this.defOffset = defOffset;
            this.Visibility = Visibility.Hidden;

            // Hit testing is off, so the marker does not take mouse input away from the elements
            // beneath it.
            this.panel = new Grid
            {
                Width = 176,
                Margin = new Thickness(0, 4, 0, 0),
                IsHitTestVisible = false,
                Height = 8
            };

            // The 16-unit right margin keeps the line clear of the right-aligned arrow image in
            // the same 176-wide grid.
            var rectOut = new Rectangle
            {
                Margin = new Thickness(0, 0, 16, 0),
                Height = 1,
                StrokeThickness = 1,                
                Fill = new SolidColorBrush(Color.FromRgb(45, 142, 28))
            };

            var rightImage = StiControlsWpfImages.Animation.MoveRight().ToImage();
            rightImage.HorizontalAlignment = HorizontalAlignment.Right;

            this.panel.Children.Add(rectOut);
            this.panel.Children.Add(rightImage);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            this.panel.Measure(constraint);
            return this.panel.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            this.panel.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index) => this.panel;

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            // For example, a defOffset of (10, 5) followed by Show(30) draws the marker 10 right
            // and 35 down from the adorned element's origin.
            return new GeneralTransformGroup
            {
                Children = 
                {
                    base.GetDesiredTransform(transform),
                    new TranslateTransform(defOffset.X, defOffset.Y + this.topOffset)
                }
            };
        }

        private void UpdatePosition()
        {
            var adornerLayer = this.Parent as AdornerLayer;
            if (adornerLayer != null)
            {
                adornerLayer.Update(AdornedElement);
            }
        }

        public void Show(double yPos)
        {
            this.topOffset = yPos;
            this.Visibility = Visibility.Visible;
            UpdatePosition();
        }

        public void Hide()
        {
            // topOffset is kept as it is; the next Show replaces it.
            this.Visibility = Visibility.Hidden;
            UpdatePosition();
        }
        #endregion
    }
}
