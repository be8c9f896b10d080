/*
 * Shows a text label over an element on a WPF adorner layer and shifts it by an offset that can be
 * changed later. The label is the adorner's one visual child, and measuring and arranging are
 * passed straight to it. The offset is applied as a translation after the layer's own transform.
 * SetOffsets stores the new values and asks the parent layer to refresh, so the layer asks for the
 * transform again.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Stimulsoft.Report.WpfDesign.Animation
{
    [DesignTimeVisible(false)]
    public class StiWpfCodeEditorDragDropAdorner : Adorner
    {
        #region Properties
        /// <summary>
        /// Must match GetVisualChild, which returns the text block for any index.
        /// </summary>
        protected override int VisualChildrenCount => 1;
        #endregion

        #region Methods.Override
        protected override Size MeasureOverride(Size constraint)
        {
            this.textBlock.Measure(constraint);
            return this.textBlock.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            this.textBlock.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index) { return this.textBlock; }

        /// <summary>
        /// Adds the translation after the base transform. For example, offsets (10, 20) move the
        /// label 10 units right and 20 units down from where the layer would otherwise place it.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup group = new();
            group.Children.Add(base.GetDesiredTransform(transform));
            group.Children.Add(new TranslateTransform(this.leftOffset, this.topOffset));
            return group;
        }

        private void UpdatePosition()
        {
            // Parent is null until the adorner has been added to a layer, and then the refresh is
            // skipped.
            AdornerLayer adornerLayer = this.Parent as AdornerLayer;
            adornerLayer?.Update(this.AdornedElement);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Both offsets are stored before the refresh, so the layer sees the pair together.
        /// </summary>
        public void SetOffsets(double leftOffset, double topOffset)
        {
            this.leftOffset = leftOffset;
            this.topOffset = topOffset;
            this.UpdatePosition();
        }
        #endregion

        #region Fields
        private TextBlock textBlock;
        private double leftOffset;
        private double topOffset;
        #endregion

        #region Constructors
        public StiWpfCodeEditorDragDropAdorner(UIElement adornedElement, string text) : base(adornedElement)
        {
            this.textBlock = new TextBlock() { Text = text };
        }
        #endregion
    }
}
