/*
 * Paints a sub-report container on a WPF DrawingContext. In the designer it fills its area and
 * writes the component name and its target page name centred. It then adds markers, a dashed
 * outline when there is no border, the border, and event and condition indicators. After the
 * painted event, columns and child components are painted even when drawing was cancelled or the
 * component is not being designed.
 */
using System;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using System.Drawing.Design;
using Stimulsoft.Base.Drawing;

using System.Windows.Media;
using System.Windows;
using Stimulsoft.Report.Wpf;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
    public class StiSubReportWpfPainter : StiContainerWpfPainter
    {
        #region methods
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            
            var subReport = component as StiSubReport;
            // The painting event comes first; e.Cancel from it skips only the design drawing, not
            // the columns and child components at the end.
            subReport.InvokePainting(subReport, e);

            DrawingContext g = e.Context as DrawingContext;

            if (!e.Cancel)
            {
                //draw a design
                RectangleD r = subReport.GetPaintRectangle(true, false);
                Rect rect2 = new Rect(r.X, r.Y, r.Width, r.Height);

                // All of this drawing happens only in the designer and only for a non-empty
                // rectangle.
                if ((rect2.Width > 0) && (rect2.Height > 0) && subReport.IsDesigning)
                {
                    //draw HatchBrush   
                    if (subReport.Brush is StiSolidBrush &&
                        ((StiSolidBrush)subReport.Brush).Color == System.Drawing.Color.Transparent &&
                        subReport.Report.Info.FillComponent && subReport.IsDesigning)
                    {
                        // A transparent solid brush, with component filling turned on, is shown as
                        // a light blue and white diagonal hatch with a black outline.
                        var brush = new StiHatchBrush(
                            System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal,
                            System.Drawing.Color.FromArgb(240, System.Drawing.Color.LightBlue),
                            System.Drawing.Color.FromArgb(240, System.Drawing.Color.White));

                        var dBrush = StiBrushHelper.BrushToWpfBrush(brush);

                        Report.Wpf.StiWpfDrawing.DrawRectangle(g, dBrush, Wpf.Pens.Black, rect2);
                    }
                    else
                        Report.Wpf.StiWpfDrawing.DrawRectangle(g, StiBrushHelper.BrushToWpfBrush(subReport.Brush), null, rect2);

                    // Falls back to the localized "not assigned" text when no target page is set.
                    string subReportPageName = subReport.SubReportPage != null ? subReport.SubReportPage.Name : StiLocalization.Get("Report", "NotAssigned");
                    // Two lines: the component name, then the localized label, a colon and the
                    // page name.
                    string text = string.Format("{0}\n{1}:{2}", subReport.Name, StiLocalization.Get("PropertyMain", "SubReportPage"), subReportPageName);

                    var text2 = new FormattedText(
                        text,
                        System.Globalization.CultureInfo.InvariantCulture,
                        System.Windows.FlowDirection.LeftToRight,
                        new Typeface("Arial"),
                        15, System.Windows.Media.Brushes.Gray
                        );

                    text2.MaxTextWidth = rect2.Width;
                    text2.TextAlignment = System.Windows.TextAlignment.Center;

                    // Centres the text vertically: a 100-unit-high rectangle with 40-unit-high
                    // text starts it 30 units down; taller text starts above the rectangle.
                    var topLeft = new System.Windows.Point(rect2.Left, rect2.Top + (rect2.Height - text2.Height) / 2);

                    g.DrawText(text2, topLeft);

                    //paint Markers
                    if (subReport.HighlightState == StiHighlightState.None && subReport.Border.Side != StiBorderSides.All)
                    {
                        PaintMarkers(subReport, g, rect2);
                    }

                    // With no border at all, a gray dashed one-unit outline marks the area.
                    if (subReport.Border.Side == StiBorderSides.None && subReport.IsDesigning)
                    {
                        System.Windows.Media.Pen pen = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Gray, 1);
                        pen.DashStyle = DashStyles.Dash;

                        Report.Wpf.StiWpfDrawing.DrawRectangle(g, null, pen, rect2);
                    }

                    //paint border
                    if (subReport.HighlightState == StiHighlightState.None)
                    {
                        PaintBorder(subReport, g, rect2);
                    }

                    PaintEvents(subReport, g, rect2);
                    PaintConditions(subReport, g, rect2);
                }
            }

            // Cleared so the painted event sees Cancel false whatever the painting handlers set.
            e.Cancel = false;
            subReport.InvokePainted(subReport, e);

            // Columns and child components are painted after the painted event, outside the cancel
            // and designer checks.
            PaintColumns(subReport, g);

            PaintComponents(subReport, e);
        }
        #endregion
    }
}
