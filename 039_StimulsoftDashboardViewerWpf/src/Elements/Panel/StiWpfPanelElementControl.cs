/*
 * Paints a panel element's background and dashboard watermark. On each render it evaluates the
 * component's Style expression, falling back to ComponentStyle. When the result is non-blank and
 * differs from the last applied name, it copies the matching report style onto the component. It
 * then paints the background and, if the element carries a watermark, the watermark image, text
 * and weave. RefreshControl repaints only for updates raised by this panel's element.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Panel;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Report.Dashboard;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Panel
{
    [DesignTimeVisible(false)]
    public class StiWpfPanelElementControl : UserControl, IStiRefreshControl
    {
        #region IStiRefreshControl.override
        /// <summary>
        /// Updates whose sender is another element are ignored, so only this panel repaints.
        /// </summary>
        public void RefreshControl(object sender, Stimulsoft.Report.Events.StiReportControlUpdateEventArgs e)
        {
            if (sender == Element)
                InvalidateVisual();
        }
        #endregion

        #region Properties
        public IStiElement Element { get; set; }

        public StiSimpleBorder Border { get; set; }

        public System.Drawing.Color BackColor { get; set; }
        #endregion

        #region Methods.Override
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            #region StyleRefresh
            var styleName = this.GetStyleName();

            // Blank or unchanged names skip the step, so a style is applied once per change
            // instead of on every render.
            if (!string.IsNullOrWhiteSpace(styleName) && oldStyleName != styleName)
            {
                this.RefreshStyle(styleName);
                // The name is recorded only after applying, so a blank result never replaces the
                // last applied name.
                oldStyleName = styleName;
            }
            #endregion

            var rect = new RectangleD(0, 0, this.ActualWidth, this.ActualHeight);
            // The background is painted after any style change, so it uses the style just applied.
            StiWpfElementControlPainter.PaintBackground(drawingContext, rect, this.Element);

            var watermark = (this.Element as IStiDashboardWatermark)?.DashboardWatermark;
            if (watermark != null)
            {
                var rectangle = new Rect(0, 0, this.ActualWidth, this.ActualHeight);
                // Image, text and weave are painted in this order, so each later layer is drawn
                // over the earlier ones.
                StiBackgroundCanvas.PaintWatermarkImage(drawingContext, watermark, rectangle);
                StiBackgroundCanvas.PaintWatermarkText(drawingContext, watermark, rectangle);
                StiBackgroundCanvas.PaintWatermarkWeave(drawingContext, watermark, rectangle);
            }
        }
        #endregion

        /// <summary>
        /// Last style name applied by OnRender; it starts null, so the first non-blank name is
        /// always applied.
        /// </summary>
        private string oldStyleName;

        private string GetStyleName()
        {
            var component = this.Element as Report.Components.StiComponent;
            // Evaluates the component's Style expression and uses ComponentStyle as the default
            // value.
            var result = Report.App.StiAppParser.ParseStringExpressionOrDefault(component, "Style", component.ComponentStyle, true);
            return result;
        }

        private void RefreshStyle(string styleName)
        {
            if ((this.Element as Report.Components.StiComponent).Report != null)
            {
                // The style is looked up by name in the owning report; the null check below covers
                // names with no matching style.
                var style = (this.Element as Report.Components.StiComponent).Report!.Styles[styleName];
                if (style != null)
                {
                    style.SetStyleToComponent(this.Element as Report.Components.StiComponent);
                }
            }
        }

        #region Ctor

        public StiWpfPanelElementControl(StiPanelElement element, StiSimpleBorder border)
        {
            this.Element = element;
            this.Border = border;
        }
        #endregion
    }
}
