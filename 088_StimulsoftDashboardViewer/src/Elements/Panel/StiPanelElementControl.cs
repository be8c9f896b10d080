/*
 * Draws a dashboard panel element on a WinForms shadow panel. On each paint it first reapplies the
 * report style if the element's resolved style name has changed since the last paint. It then
 * fills the rounded background, overlays the element's watermark when it has one, and draws the
 * border before the base panel paints. RefreshControl invalidates only for updates raised by this
 * control's own element, which runs that paint path again.
 */
#region Using directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Panel;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Data.Helpers;

#endregion

namespace Stimulsoft.Dashboard.Viewer.Elements.Panel
{
    [ToolboxItem(false)]
    public class StiPanelElementControl : StiShadowPanel, IStiElementControl, IStiRefreshControl
    {
        /// <summary>
        /// Style name applied on an earlier paint. Comparing against it keeps RefreshStyle from
        /// running on every repaint; it starts null, so the first non-blank name is always applied.
        /// </summary>
        private string oldStyleName;

        public void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element)
                Invalidate();
        }

        #region IStiElementControl
        /// <summary>
        /// Gets or sets the StiElement connected with the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IStiElement Element { get; set; }
        #endregion

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiPanelElement PanelElement => Element as StiPanelElement;

        #region Methods
        protected override void OnPaint(PaintEventArgs e)
        {
            var graphics = e.Graphics;
            var rect = new Rectangle(0, 0, Width, Height);

            var styleName = GetStyleName();
            // A blank or whitespace name is neither applied nor recorded, so the previously
            // applied name stays in effect.
            if (!string.IsNullOrWhiteSpace(styleName) && oldStyleName != styleName)
            {
                RefreshStyle(styleName);
                oldStyleName = styleName;
            }

            #region Background
            // The background goes first so that the watermark and border are drawn on top of it.
            var color = StiDashboardStyleHelper.GetBackColor(Element, default);
            StiRoundedBackgroundGdiPainter.PaintBackground(graphics, rect, PanelElement.Border, PanelElement.CornerRadius,
                color, StiButtonShapeType.Rectangle, true);
            #endregion

            #region Watermark
            var watermark = (Element as IStiDashboardWatermark)?.DashboardWatermark;
            if (watermark is not null)
            {
                // When expressions are allowed, the watermark text is parsed against the element's
                // page; otherwise the raw text is drawn.
                var text = StiOptions.Engine.Watermark.AllowExpression ? StiExpressionHelper.ParseText(Element.Page, watermark.Text) : watermark.Text;
                StiAdvancedWatermarkGdiPainter.PaintWatermark(graphics, watermark, PanelElement.CornerRadius, RectangleD.CreateFromRectangle(rect),
                    StiScaleUI.Factor, text);
            }
            #endregion

            #region Border
            // The border is drawn after the watermark so the watermark never covers it.
            StiRoundedBorderGdiPainter.PaintBorder(graphics, rect, PanelElement.Border, PanelElement.CornerRadius, StiButtonShapeType.Rectangle,
                1f, PanelElement.IsDesigning, true);
            #endregion

            base.OnPaint(e);
        }

        private string GetStyleName()
        {
            var component = Element as StiComponent;
            // Resolves the "Style" property through the app parser, with the component's
            // ComponentStyle as the fallback.
            return StiAppParser.ParseStringExpressionOrDefault(component, "Style", component.ComponentStyle);
        }

        private void RefreshStyle(string styleName)
        {
            if ((Element as StiComponent).Report != null)
            {
                // Looks the name up in the report's style collection; when the lookup yields null,
                // nothing is applied.
                var style = (Element as StiComponent).Report.Styles[styleName];
                style?.SetStyleToComponent(Element as StiComponent);
            }
        }
        #endregion

        #region Constructor
        public StiPanelElementControl(StiPanelElement element)
        {
            this.Element = element;
        }
        #endregion

    }
}
