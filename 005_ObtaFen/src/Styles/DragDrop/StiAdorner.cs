/*
 * Base for drag-and-drop adorners that draw one element over a tree node in that node's adorner
 * layer. A derived constructor supplies the drawn element and the offsets. Show attaches the
 * adorner to the adorned element's layer, ChangeVisibleState shows or hides it through opacity,
 * and Dispose detaches it. Layout, the single visual child and the extra translation all come from
 * the shared fields that subclasses set.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace ObtaFen.Styles.DragDrop
{
    [DesignTimeVisible(false)]
    internal abstract class StiAdorner : Adorner
    {
        #region Fields
        /// <summary>
        /// Layer found by Show. It is null before Show, when the adorned element has no layer, and
        /// after Dispose.
        /// </summary>
        protected AdornerLayer layer;
        /// <summary>
        /// The single element drawn. Derived constructors must set it before layout, because
        /// measure, arrange and GetVisualChild read it directly.
        /// </summary>
        protected UIElement overrideElement;
        /// <summary>
        /// Translation added after the layer's own transform; see GetDesiredTransform.
        /// </summary>
        protected double xOffset;
        protected double yOffset;
        #endregion

        #region Properties
        protected bool IsVisibleAdorner { get; set; }
        #endregion

        #region Methods.override
        protected StiAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            // With hit testing off, the adorner takes no mouse input from the elements under it
            // during a drag.
            this.IsHitTestVisible = false;
            this.UseLayoutRounding = true;
            // Starts fully transparent; ChangeVisibleState raises opacity to 1 when shown.
            base.Opacity = 0.0;
        }

        public virtual void Dispose()
        {
            if (this.layer != null)
            {
                this.layer.Remove(this);
                this.layer = null;
            }

            this.overrideElement = null;
        }

        protected override int VisualChildrenCount => 1;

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

        protected override Visual GetVisualChild(int index)
        {
            return this.overrideElement;
        }

        /// <summary>
        /// Applies the layer's usual transform first and the offset second, so the offset moves the
        /// adorner relative to the adorned element.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(this.xOffset, this.yOffset));
            return result;
        }

        public void ChangeVisibleState(bool isVisible)
        {
            // Calls with the current state change nothing.
            if (this.IsVisibleAdorner == isVisible) return;

            this.IsVisibleAdorner = isVisible;
            base.Opacity = isVisible ? 1.0 : 0.0;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Makes the layer re-run layout and transforms, which the offsets need after they change.
        /// </summary>
        protected void UpdateLayer()
        {
            if (this.layer != null)
                this.layer.Update();
        }

        public virtual void Show()
        {
            // If the adorned element has no adorner layer, the adorner stays detached, and
            // UpdateLayer and Dispose then skip the layer.
            this.layer = AdornerLayer.GetAdornerLayer(this.AdornedElement);

            if (this.layer != null)
                this.layer.Add(this);
        }
        #endregion
    }
}
