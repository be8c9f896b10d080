/*
 * Paints a subreport container on a WPF DrawingContext, sharing the work between two passes chosen
 * by DrawBorderFormatting. Only the formatting pass raises Painting and Painted, fills the
 * background, writes a caption naming the subreport, and draws markers, a dashed outline, events,
 * conditions and columns. The border is drawn in both passes. The background, caption and border
 * block runs only while the component is designing. Child components are painted last, through the
 * base container painter, in every pass that gets past the first checks. DefaultBrush is a hatch
 * brush that is built on first use and then shared by every instance.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Pen = System.Windows.Media.Pen;
using Stimulsoft.Base;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.Helpers;
using StiBrushHelper = Stimulsoft.Controls.Wpf.Helpers.StiBrushHelper;
using Stimulsoft.Base.Localization;

#endregion

namespace Stimulsoft.Report.Painters
{
	public class StiSubReportWpfPainter : StiContainerWpfPainter
	{
        #region Fields
        private static Brush _defaultBrush;
        public static Brush DefaultBrush
        {
            get
            {
                // Built on the first read and reused after that; the alpha of 240 on both hatch
                // colours leaves the fill slightly see-through.
                if (_defaultBrush == null)
                {
                    var hb = new StiHatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, System.Drawing.Color.FromArgb(240, System.Drawing.Color.LightBlue), System.Drawing.Color.FromArgb(240, System.Drawing.Color.White));
                    _defaultBrush = StiBrushHelper.ToWpfBrush(hb, false);
                }

                return _defaultBrush;
            }
        }
		#endregion

		#region StiComponentWpfPainter override
		
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			var continer = component as StiSubReport;

            // The pass that only redraws topmost border sides continues only for a subreport whose
            // border is marked Topmost.
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !continer.Border.Topmost)
                return;

            if (!(e.Context is DrawingContext))
            {
                throw new Exception(@"StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            }

            // Painting is raised only in the formatting pass, so only that pass can be cancelled
            // by a handler; the other pass uses Cancel as it arrives on e.
            if (e.DrawBorderFormatting)
                continer.InvokePainting(continer, e);

            DrawingContext dc = e.Context as DrawingContext;

            if (!e.Cancel)
            {
                var clipRect = continer.GetPaintRectangle(true, false);
                var rect = new Rect(clipRect.X, clipRect.Y, clipRect.Width, clipRect.Height);
                // Everything in this block needs the designer; in a running report this method
                // only raises Painted, paints columns and paints children.
                if (rect.Width > 0 && rect.Height > 0 && continer.IsDesigning)
                {
                    //Backround
                    if (e.DrawBorderFormatting)
                    {
                        // A transparent solid brush with FillComponent set gets the hatched
                        // DefaultBrush and a black outline, so an empty subreport area stays
                        // visible.
                        if ((continer.Brush is StiSolidBrush) && ((StiSolidBrush)continer.Brush).Color == System.Drawing.Color.Transparent && continer.Report.Info.FillComponent && continer.IsDesigning)
                            StiWpfDrawing.DrawRectangle(dc, DefaultBrush, Pens.Black, rect);
                        else
                            StiWpfDrawing.DrawRectangle(dc, StiBrushHelper.ToWpfBrush(continer.Brush, false), null, rect);
                    }

                    #region Draw Subreport String
                    if (e.DrawBorderFormatting)
                    {
                        string str;
                        // With a URL the caption is the name and the URL on two lines; otherwise
                        // it names the page that is assigned.
                        if (!string.IsNullOrEmpty(continer.SubReportUrl))
                            str = string.Format("{0}\n{1}", continer.Name, continer.SubReportUrl);
                        else
                        {
                            // Format order is Name, alias, newline, label, " : ", page. For name
                            // SubReport1, alias Sub, page Page2 and a height of 40, the caption is
                            // "SubReport1 [Sub]", a newline, then the label, " : Page2". Below a
                            // height of 36 the label, newline and alias are dropped, giving
                            // "SubReport1 : Page2".
                            var small = rect.Height < 36;
                            str = string.Format("{0}{4}{3}{1} : {2}",
                                continer.Name,
                                small ? "" : StiLocalization.Get("PropertyMain", "SubReportPage"),
                                continer.SubReportPage != null ? continer.SubReportPage.Name : StiLocalization.Get("Report", "NotAssigned"),
                                small ? "" : "\n",
                                !string.IsNullOrWhiteSpace(continer.Alias) && continer.Alias != continer.Name & !small
                                    ? $" [{continer.Alias}]" : "");
                        }

                        // Grey 15-unit Segoe UI text; the culture follows the FixNet46WpfCulture
                        // option, and StiScaleUI.Factor is passed as the pixels-per-dip value.
                        var formattedText = new FormattedText(
                        str,
                        StiOptions.Print.FixNet46WpfCulture ? System.Globalization.CultureInfo.CurrentCulture : System.Globalization.CultureInfo.InvariantCulture,
                        FlowDirection.LeftToRight,
                        new Typeface(new FontFamily("Segoe UI"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                        15,
                        new SolidColorBrush(Color.FromRgb(146, 146, 146)),
                        StiScaleUI.Factor)
                        {
                            // Lines wrap at the component width and are centred across it.
                            MaxTextWidth = rect.Width,
                            TextAlignment = TextAlignment.Center,
                        };

                        // Vertical centring: a top of 100, a height of 60 and a text height of 40
                        // give y = 100 + 10 = 110.
                        var pt = new Point(rect.Left, (rect.Top + ((rect.Height - formattedText.Height) / 2)));

                        dc.DrawText(formattedText, pt);
                    }
                    #endregion

                    // Markers are skipped while the component is highlighted or when its border
                    // covers all four sides.
                    if (e.DrawBorderFormatting && continer.HighlightState == StiHighlightState.None && continer.Border.Side != StiBorderSides.All)
                    {
                        PaintMarkers(continer, dc, rect);
                    }

                    //Border.None
                    if (continer.Border.Side == StiBorderSides.None && continer.IsDesigning && e.DrawBorderFormatting)
                    {
                        // With no border sides, a grey dashed outline marks the subreport bounds
                        // in the designer.
                        var pen = new Pen
                        {
                            Brush = new SolidColorBrush(Color.FromRgb(128, 128, 128)),
                            Thickness = 1,
                            DashStyle = DashStyles.Dash
                        };

                        StiWpfDrawing.DrawRectangle(dc, null, pen, rect);
                    }

                    if (continer.HighlightState == StiHighlightState.None)
                    {
                        // Runs in both passes; the last flag is true in the topmost pass or for a
                        // border that is not marked Topmost.
                        PaintBorder(continer, dc, rect, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !continer.Border.Topmost);
                    }

                    if (e.DrawBorderFormatting)
                    {
                        #region Component State
                        PaintEvents(continer, dc, rect);
                        #endregion

                        #region Conditions
                        PaintConditions(continer, dc, rect);
                        #endregion
                    }
                }
            }
            // Cleared whatever happened above, so a cancel from Painting does not stay on e for
            // Painted or for the child painting below.
            e.Cancel = false;

            if (e.DrawBorderFormatting)
            {
                continer.InvokePainted(continer, e);

                // Columns are painted after Painted, and only in the formatting pass.
                PaintColumns(continer, dc);
            }

            // Children are painted even when this container's own drawing was cancelled or
            // skipped.
            base.PaintComponents(continer, e);
			
		}
        #endregion

    }
}
