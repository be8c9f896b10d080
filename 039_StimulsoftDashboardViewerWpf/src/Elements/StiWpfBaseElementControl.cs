using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements
{
    public abstract class StiWpfBaseElementControl : System.Windows.Controls.ContentControl, IStiWpfElementControl, IDisposable
    {
        /// <summary>
        /// Gets the viewer that owns this control.
        /// </summary>
        internal StiWpfDashboardViewerControl Viewer { get; }

        /// <summary>
        /// Gets or sets the report element that is associated with this control. 
        /// </summary>		
        public IStiElement Element { get; set; }

        /// <summary>
        /// Gets or sets a background color of this element.
        /// </summary>
        public System.Drawing.Color BackColor { get; set; }

        /// <summary>
        /// Gets corner radius of this component.
        /// </summary>
        public StiCornerRadius CornerRadius => (Element as IStiCornerRadius)?.CornerRadius;

        /// <summary>
        /// Gets the border of this element.
        /// </summary>
        public StiSimpleBorder Border => (Element as IStiSimpleBorder)?.Border;

        /// <summary>
        /// Position is applied through a render transform rather than layout, so X and Y read this
        /// transform's offsets.
        /// </summary>
        private TranslateTransform tt;

        /// <summary>
        /// Gets the object comfortable to Bounds.Left property.
        /// </summary>
        public double X => tt.X;

        /// <summary>
        /// Gets the object comfortable to Bounds.Top property.
        /// </summary>
        public double Y => tt.Y;

        /// <summary>
        /// Any alpha below 255, including a partly transparent color, counts as transparent.
        /// </summary>
        protected virtual bool IsTransparent => !(StiDashboardStyleHelper.GetBackColor(Element).A == 255);

        #region Methods

        public virtual void Dispose()
        {

        }

        /// <summary>
        /// Sets size and location of this control.
        /// </summary>
        public void SetBounds(double x, double y, double width, double height)
        {
            tt.X = x;
            tt.Y = y;

            // Negative sizes are clamped to zero, since WPF rejects negative Width and Height.
            this.Width = width < 0 ? 0 : width;
            this.Height = height < 0 ? 0 : height;
        }

        private void PaintShadow(DrawingContext dc, RectangleD rect, IStiElement element)
        {
        }

        /// <summary>
        /// Paint this control. 
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            //do not paint background here for elements
            //background is painted in StiWpfElementControl with entire paint area
            if (!(this is StiWpfHolderElementControl)) return;

            var rect = new Rect(0, 0, this.ActualWidth, this.ActualHeight);
            // The shadow uses the margin-adjusted area, while the background below fills the whole
            // control.
            var rect2 = StiMarginHelper.ApplyMargin(Element, new RectangleD(0, 0, this.ActualWidth, this.ActualHeight));

            PaintShadow(drawingContext, rect2, Element);

            //To do not interfere renderer of Button, set transparent background for Button.
            if (Element is Stimulsoft.Dashboard.Components.Button.StiButtonElement) return;

            var backColor = StiDashboardStyleHelper.GetBackColor(Element);

            // The background is drawn with the element's border and corner radius using the
            // default shape type.
            StiWpfElementControlPainter.PaintBackground(drawingContext, rect, Border, CornerRadius, backColor, StiButtonShapeType.Rectangle, true);
        }
        #endregion

        #region Ctor
        protected StiWpfBaseElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
        {
            Viewer = viewer;
            Element = element;

            tt = new TranslateTransform();
            RenderTransform = tt;
        }
        #endregion

    }
}
