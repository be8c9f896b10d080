/*
 * Base for drag-and-drop adorners. Each subclass supplies one element in overrideElement, and this
 * class measures it, arranges it and exposes it as its only visual child. Show attaches the
 * adorner to the adorned element's adorner layer, and Dispose detaches it. The element is drawn
 * shifted by xOffset and yOffset through GetDesiredTransform. An adorner starts fully transparent
 * and not hit-testable, and ChangeVisibleState switches only its opacity, so a hidden adorner
 * stays in the layer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.WpfDesign.Styles.DragDrop
{
    [System.ComponentModel.DesignTimeVisible(false)]
    internal abstract class StiAdorner : Adorner
    {
        /// <summary>
        /// Set by Show and cleared by Dispose; null means the adorner is not attached to any layer.
        /// </summary>
        protected AdornerLayer layer;

        protected UIElement overrideElement;

        protected double xOffset;

        protected double yOffset;
        
        protected bool IsVisibleAdorner { get; set; }

        protected StiAdorner(UIElement adornedElement) : base(adornedElement)
        {
            // Mouse hit testing passes through the adorner to the elements beneath it.
            this.IsHitTestVisible = false;
            this.UseLayoutRounding = true;
            this.Opacity = 0;
        }

        /// <summary>
        /// Safe to call before Show or when no layer was found; then only overrideElement is
        /// cleared.
        /// </summary>
        public virtual void Dispose()
        {
            if (this.layer != null)
            {
                this.layer.Remove(this);
                this.layer = null;
            }
            this.overrideElement = null;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        /// <summary>
        /// overrideElement must be assigned, normally in the subclass constructor, before the layer
        /// lays the adorner out, or this call dereferences null.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            this.overrideElement.Measure(constraint);
            return this.overrideElement.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            this.overrideElement.Arrange(new Rect(finalSize));
            return finalSize;
        }

        /// <summary>
        /// The index is ignored because VisualChildrenCount is fixed at 1.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return this.overrideElement;
        }

        /// <summary>
        /// The translation is added after the layer's own transform, so xOffset and yOffset move
        /// the element relative to where the adorned element sits.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(this.xOffset, this.yOffset));
            return result;
        }

        public void ChangeVisibleState(bool isVisible)
        {
            if (IsVisibleAdorner == isVisible)
                return;

            this.IsVisibleAdorner = isVisible;
            this.Opacity = isVisible ? 1 : 0;
        }

        protected void UpdateLayer()
        {
            if (this.layer != null)
            {
                this.layer.Update();
            }
        }

        public virtual void Show()
        {
            // If the adorned element has no adorner layer above it, nothing is added and layer
            // stays null.
            this.layer = AdornerLayer.GetAdornerLayer(this.AdornedElement);
            if (this.layer != null)
            {
                this.layer.Add(this);
            }
        }
    }
}
