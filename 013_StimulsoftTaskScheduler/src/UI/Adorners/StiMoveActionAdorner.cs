/*
 * Draws a copy of an action item's content over an adorned element while that item is being
 * dragged, filled with the theme's selected-item brush at a fixed 158 by 28 size. SetOffsets
 * stores a position and asks the adorner layer to re-run the transform, so the copy follows the
 * position it is given.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;

namespace Stimulsoft.TaskScheduler.UI.Adorners
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiMoveActionAdorner : Adorner
    {
        #region Fields
        private StackPanel panel;
        private double leftOffset;
        private double topOffset;
        #endregion

        #region Properties
        /// <summary>
        /// The panel is the sole visual child, and GetVisualChild returns it for any index.
        /// </summary>
        protected override int VisualChildrenCount => 1;
        #endregion

        #region Methods
        public StiMoveActionAdorner(UIElement adornedElement, StiActionItem action, int index) : base(adornedElement)
        {
            this.panel = StiActionsSchedulerControl.CreateItemContent(action, index);
            this.panel.Background = StiWpfV3ThemeHelper.Resources.GetListBoxItemSelected();
            this.panel.Width = 158;
            this.panel.Height = 28;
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
            // The stored offsets are added after the base transform, so they are measured in the
            // adorned element's coordinates: SetOffsets(new Point(20, 40)) draws the copy 20 right
            // and 40 down from the element's top-left corner.
            return new GeneralTransformGroup
            {
                Children =
                {
                    base.GetDesiredTransform(transform),
                    new TranslateTransform(this.leftOffset, this.topOffset)
                }
            };
        }

        private void UpdatePosition()
        {
            // Parent is an AdornerLayer only after the adorner has been added to one; before that,
            // the offsets are only stored and take effect at the next layout pass.
            var adornerLayer = this.Parent as AdornerLayer;
            if (adornerLayer != null)
            {
                adornerLayer.Update(AdornedElement);
            }
        }

        public void SetOffsets(Point pos)
        {
            this.leftOffset = pos.X;
            this.topOffset = pos.Y;

            UpdatePosition();
        }
        #endregion
    }
}
