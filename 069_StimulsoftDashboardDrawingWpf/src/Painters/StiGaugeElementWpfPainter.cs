/*
 * Draws placeholder gauges for a gauge element that has no data, choosing the drawing by the
 * element's gauge type. Each private method builds a temporary StiGauge with a single scale whose
 * maximum is 1. The scale is filled with the dashboard's empty-data back colour, and its labels
 * use the empty-data fore colour. Each gauge also carries the localized Blank caption. The gauge
 * is drawn through a StiWpfGaugeContextPainter over the given DrawingContext and rectangle, then
 * rendered. Nothing is kept between calls; every call builds its gauge anew.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Painters;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media;
using Stimulsoft.Base.Dashboard;
using StiGaugeElement = Stimulsoft.Dashboard.Components.Gauge.StiGaugeElement;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    /// <summary>
    /// Overrides only empty-data painting and takes every other paint hook from
    /// StiAtomElementWpfPainter.
    /// </summary>
    public class StiGaugeElementWpfPainter : StiAtomElementWpfPainter
    {
        public override void PaintEmptyData(DrawingContext dc, RectangleD rect, IStiElement element, double? zoom = null)
        {
            // The cast requires element to be the dashboard StiGaugeElement; any other element
            // type throws InvalidCastException here.
            var gauge = (StiGaugeElement)element;

            // A gauge type outside these five cases matches no branch, and nothing is drawn.
            switch (gauge.Type)
            {
                case StiGaugeType.FullCircular:
                    PaintFullCircularEmptyData(dc, rect, element, zoom);
                    break;
                case StiGaugeType.HalfCircular:
                    PaintHalfCircularEmptyData(dc, rect, element, zoom);
                    break;
                case StiGaugeType.Linear:
                    PaintLinearEmptyData(dc, rect, element, zoom);
                    break;
                case StiGaugeType.HorizontalLinear:
                    PaintHorizontalLinearEmptyData(dc, rect, element, zoom);
                    break;
                case StiGaugeType.Bullet:
                    PaintBulletEmptyData(dc, rect, element, zoom);
                    break;
            }
        }

        /// <summary>
        /// Bullet placeholder is a horizontal linear scale that differs from the horizontal linear
        /// placeholder only in RelativeHeight, 0.85 here against 0.92.
        /// </summary>
        private void PaintBulletEmptyData(DrawingContext dc, RectangleD rect, IStiElement element, double? zoom)
        {
            var backColor = StiDashboardStyleHelper.GetDataEmptyColor(element);
            var foreColor = StiDashboardStyleHelper.GetDataEmptyForeColor(element);

            var gauge = new StiGauge();

            var scale = new StiLinearScale
            {
                AllowApplyStyle = false,
                RelativeHeight = 0.85f,
                Orientation = Orientation.Horizontal,
                StartWidth = 0.1f,
                EndWidth = 0.1f,
                Maximum = 1,
                MajorInterval = 1,
                BorderBrush = new StiEmptyBrush(),
                Brush = new StiSolidBrush(backColor)
            };

            // Major labels take the empty-data fore colour, while the scale body above takes the
            // empty-data back colour.
            var major = new StiLinearTickLabelMajor
            {
                AllowApplyStyle = false,
                TextBrush = new StiSolidBrush(foreColor)
            };
            scale.Items.Add(major);

            // The Blank caption is set both as TextObj and as the text of a custom value at 0.5,
            // placed Inside with an Offset of 0.1.
            var tickLabelCustom = new StiLinearTickLabelCustom
            {
                Offset = 0.1f,
                Font = new Font("Arial", 14),
                TextBrush = new StiSolidBrush(foreColor),
                Placement = StiPlacement.Inside,
                TextObj = Loc.Get("Dashboard", "Blank")
            };

            tickLabelCustom.Values.Add(new StiLinearTickLabelCustomValue(0.5f, Loc.Get("Dashboard", "Blank")));

            scale.Items.Add(tickLabelCustom);

            gauge.Scales.Add(scale);

            // A null zoom draws at scale 1; otherwise the value is narrowed to float, so 1.25
            // becomes 1.25f.
            var zm = zoom == null ? 1 : (float)zoom;
            // The painter wraps dc and the rectangle converted to RectangleF. DrawGauge hands the
            // gauge to it, and Render is the last step.
            var gaugePainter = new StiWpfGaugeContextPainter(dc, gauge, rect.ToRectangleF(), zm);
            gauge.DrawGauge(gaugePainter);
            gaugePainter.Render();
        }

        /// <summary>
        /// Horizontal linear placeholder is built the same way as the bullet one, apart from
        /// RelativeHeight 0.92.
        /// </summary>
        private void PaintHorizontalLinearEmptyData(DrawingContext dc, RectangleD rect, IStiElement element, double? zoom)
        {
            var backColor = StiDashboardStyleHelper.GetDataEmptyColor(element);
            var foreColor = StiDashboardStyleHelper.GetDataEmptyForeColor(element);

            var gauge = new StiGauge();

            var scale = new StiLinearScale
            {
                AllowApplyStyle = false,
                RelativeHeight = 0.92f,
                Orientation = Orientation.Horizontal,
                StartWidth = 0.1f,
                EndWidth = 0.1f,
                Maximum = 1,
                MajorInterval = 1,
                BorderBrush = new StiEmptyBrush(),
                Brush = new StiSolidBrush(backColor)
            };

            var major = new StiLinearTickLabelMajor
            {
                AllowApplyStyle = false,
                TextBrush = new StiSolidBrush(foreColor)
            };
            scale.Items.Add(major);

            var tickLabelCustom = new StiLinearTickLabelCustom
            {
                Offset = 0.1f,
                Font = new Font("Arial", 14),
                TextBrush = new StiSolidBrush(foreColor),
                Placement = StiPlacement.Inside,
                TextObj = Loc.Get("Dashboard", "Blank")
            };

            tickLabelCustom.Values.Add(new StiLinearTickLabelCustomValue(0.5f, Loc.Get("Dashboard", "Blank")));

            scale.Items.Add(tickLabelCustom);

            gauge.Scales.Add(scale);

            var zm = zoom == null ? 1 : (float)zoom;
            var gaugePainter = new StiWpfGaugeContextPainter(dc, gauge, rect.ToRectangleF(), zm);
            gauge.DrawGauge(gaugePainter);
            gaugePainter.Render();
        }

        /// <summary>
        /// Vertical variant: the scale runs vertically at RelativeHeight 0.84, and the custom Blank
        /// label uses Overlay placement with no Offset set.
        /// </summary>
        private void PaintLinearEmptyData(DrawingContext dc, RectangleD rect, IStiElement element, double? zoom)
        {
            var backColor = StiDashboardStyleHelper.GetDataEmptyColor(element);
            var foreColor = StiDashboardStyleHelper.GetDataEmptyForeColor(element);

            var gauge = new StiGauge();

            var scale = new StiLinearScale
            {
                AllowApplyStyle = false,
                RelativeHeight = 0.84f,
                Orientation = Orientation.Vertical,
                StartWidth = 0.1f,
                EndWidth = 0.1f,
                Maximum = 1,
                MajorInterval = 1,
                BorderBrush = new StiEmptyBrush(),
                Brush = new StiSolidBrush(backColor)
            };

            var major = new StiLinearTickLabelMajor
            {
                AllowApplyStyle = false,
                TextBrush = new StiSolidBrush(foreColor)
            };
            scale.Items.Add(major);

            var tickLabelCustom = new StiLinearTickLabelCustom
            {
                Font = new Font("Arial", 14),
                TextBrush = new StiSolidBrush(foreColor),
                Placement = StiPlacement.Overlay,
                TextObj = Loc.Get("Dashboard", "Blank")
            };

            tickLabelCustom.Values.Add(new StiLinearTickLabelCustomValue(0.5f, Loc.Get("Dashboard", "Blank")));

            scale.Items.Add(tickLabelCustom);

            gauge.Scales.Add(scale);

            var zm = zoom == null ? 1 : (float)zoom;
            var gaugePainter = new StiWpfGaugeContextPainter(dc, gauge, rect.ToRectangleF(), zm);
            gauge.DrawGauge(gaugePainter);
            gaugePainter.Render();
        }

        /// <summary>
        /// Half-circle placeholder uses StartAngle 180 with SweepAngle 180, so the scale spans a
        /// 180-degree arc, with Center at (0.5, 0.7) and Radius 0.92.
        /// </summary>
        private void PaintHalfCircularEmptyData(DrawingContext dc, RectangleD rect, IStiElement element, double? zoom)
        {
            var backColor = StiDashboardStyleHelper.GetDataEmptyColor(element);
            var foreColor = StiDashboardStyleHelper.GetDataEmptyForeColor(element);

            var gauge = new StiGauge();

            // With Minimum 0, Maximum 1 and MajorInterval 1, major labels fall only at 0 and 1,
            // and the custom Blank value sits at the midpoint 0.5.
            var scale = new StiRadialScale
            {
                AllowApplyStyle = false,
                StartAngle = 180,
                SweepAngle = 180,
                StartWidth = 0.13f,
                EndWidth = 0.13f,
                Minimum = 0,
                Maximum = 1,
                Radius = 0.92f,
                MajorInterval = 1,
                Center = new PointF(0.5f, 0.7f),
                BorderBrush = new StiEmptyBrush(),
                Brush = new StiSolidBrush(backColor)
            };

            var major = new StiRadialTickLabelMajor
            {
                AllowApplyStyle = false,
                TextBrush = new StiSolidBrush(foreColor)
            };
            scale.Items.Add(major);

            // Unlike the linear variants, no TextObj is set here. The Blank text comes only from
            // the custom value at 0.5, drawn as an Overlay at Offset 0.8.
            var tickLabelCustom = new StiRadialTickLabelCustom
            {
                Offset = 0.8f,
                Font = new Font("Arial", 14),
                TextBrush = new StiSolidBrush(foreColor),
                Placement = StiPlacement.Overlay
            };

            tickLabelCustom.Values.Add(new StiRadialTickLabelCustomValue(0.5f, Loc.Get("Dashboard", "Blank")));

            scale.Items.Add(tickLabelCustom);

            gauge.Scales.Add(scale);

            var zm = zoom == null ? 1 : (float)zoom;
            var gaugePainter = new StiWpfGaugeContextPainter(dc, gauge, rect.ToRectangleF(), zm);
            gauge.DrawGauge(gaugePainter);
            gaugePainter.Render();
        }

        /// <summary>
        /// Full-circle placeholder is a 300-degree arc starting at 120 degrees with no custom
        /// label; the Blank caption is drawn afterwards as plain text.
        /// </summary>
        private void PaintFullCircularEmptyData(DrawingContext dc, RectangleD rect, IStiElement element, double? zoom)
        {
            var backColor = StiDashboardStyleHelper.GetDataEmptyColor(element);
            var foreColor = StiDashboardStyleHelper.GetDataEmptyForeColor(element);

            var gauge = new StiGauge();

            var scale = new StiRadialScale
            {
                AllowApplyStyle = false,
                StartAngle = 120,
                SweepAngle = 300,
                StartWidth = 0.13f,
                EndWidth = 0.13f,
                Minimum = 0,
                Maximum = 1,
                MajorInterval = 1,
                BorderBrush = new StiEmptyBrush(),
                Brush = new StiSolidBrush(backColor)
            };

            var major = new StiRadialTickLabelMajor
            {
                AllowApplyStyle = false,
                TextBrush = new StiSolidBrush(foreColor)
            };
            scale.Items.Add(major);

            gauge.Scales.Add(scale);

            var zm = zoom == null ? 1 : (float)zoom;
            var gaugePainter = new StiWpfGaugeContextPainter(dc, gauge, rect.ToRectangleF(), zm);
            gauge.DrawGauge(gaugePainter);
            gaugePainter.Render();

            // The caption is drawn after Render, so it lies over the rendered gauge, centred in
            // the whole rectangle.
            var text = Loc.Get("Dashboard", "Blank");
            // Here a null zoom falls back to element.Zoom, not to 1 as for the gauge. The GDI font
            // is disposed when the using block ends.
            using (var font = StiElementConsts.DragDrop.Font.GetGdiFont(zoom ?? element.Zoom, 14))
            {
                StiTextHelper.DrawText(dc, text, rect.ToRect(), font, foreColor.ToWpfBrush(), StiTextHorAlignment.Center, StiVertAlignment.Center);
            }
        }
    }
}
