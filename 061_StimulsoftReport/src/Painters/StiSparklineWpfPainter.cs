/*
 * Draws a sparkline component onto a WPF DrawingContext, and hands bitmap export to the GDI
 * painter registered for sparklines. Paint checks the context, skips topmost-border passes that
 * have nothing to draw, and raises the Painting and Painted events around the drawing. It draws in
 * a fixed order: background, sparkline, markers, border, then events and conditions.
 * RenderSparkline picks the colors, which a named indicator style can override, sends the values
 * to the column, line/area or win-loss cell painter, and then renders the context.
 */
using System.Linq;
using Stimulsoft.Controls.Wpf;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
	public class StiSparklineWpfPainter : Stimulsoft.Report.Painters.StiComponentWpfPainter
	{
		public override System.Drawing.Image GetImage(Stimulsoft.Report.Components.StiComponent component, ref float zoom, Stimulsoft.Report.StiExportFormat format)
		{
			// No WPF drawing is done here: the GDI painter for StiSparkline makes the image, and
			// zoom is passed by ref so any change that painter makes reaches the caller.
			Stimulsoft.Report.Painters.StiGdiPainter painter = Stimulsoft.Report.Painters.StiPainter.GetPainter(typeof(Stimulsoft.Report.Components.StiSparkline), Stimulsoft.Base.StiGuiMode.Gdi) as Stimulsoft.Report.Painters.StiGdiPainter;
			return painter.GetImage(component, ref zoom, format);
		}

		public override void Paint(Stimulsoft.Report.Components.StiComponent component, Stimulsoft.Report.Events.StiPaintEventArgs e)
		{
			if (!(e.Context is System.Windows.Media.DrawingContext))
				throw new System.Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

			var sparkline = component as Stimulsoft.Report.Components.StiSparkline;

			// A pass that draws only topmost border sides has nothing to do for a sparkline whose
			// border is not topmost, so it returns before Cancel is cleared or Painted is raised.
			if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !sparkline.Border.Topmost) return;

			// Painting is raised only on the formatting pass, and a handler may set e.Cancel to
			// skip all drawing below.
			if (e.DrawBorderFormatting)
				sparkline.InvokePainting(sparkline, e);

			if (!e.Cancel)
			{
				var dc = e.Context as System.Windows.Media.DrawingContext;
				var rect = sparkline.GetPaintRectangle(true, false);
				float zoom = (float)sparkline.Page.Zoom;

				if ((rect.Width > 0) && (rect.Height > 0))
				{
					// An empty clip rectangle means no clipping, so the sparkline is drawn.
					if (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle))
					{
						if (e.DrawBorderFormatting)
							PaintBackground(sparkline, dc, rect.ToRect());

						DrawSparkline(dc, rect, sparkline, zoom);

						if (e.DrawBorderFormatting)
							PaintMarkers(sparkline, dc, rect.ToRect());

						// The border is drawn only while the highlight state is Hide.
						if (sparkline.HighlightState == Stimulsoft.Report.Components.StiHighlightState.Hide)
							PaintBorder(sparkline, dc, rect.ToRect(), zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !sparkline.Border.Topmost);

						if (e.DrawBorderFormatting)
						{
							PaintEvents(sparkline, dc, rect.ToRect());
							PaintConditions(sparkline, dc, rect.ToRect());
						}
					}
				}
			}

			// Cancel is cleared before Painted is raised, whatever the Painting handler set.
			e.Cancel = false;

			if (e.DrawBorderFormatting)
				sparkline.InvokePainted(sparkline, e);
		}

		public virtual void PaintBackground(Stimulsoft.Report.Components.StiSparkline sparkline, System.Windows.Media.DrawingContext dc, System.Windows.Rect rect)
		{
			// A fully transparent solid brush in the designer with FillComponent on gets a
			// half-opaque GhostWhite fill (alpha 150), so the empty area stays visible.
			if ((sparkline.Brush is Stimulsoft.Base.Drawing.StiSolidBrush) && (((Stimulsoft.Base.Drawing.StiSolidBrush)sparkline.Brush).Color.A == 0) && sparkline.Report.Info.FillComponent && sparkline.IsDesigning)
			{
				var color = System.Drawing.Color.FromArgb(150, System.Drawing.Color.GhostWhite);
				Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, color.ToWpfBrush(), null, rect);
			}
			else
			{
				Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, sparkline.Brush.ToWpfBrush(false), null, rect);
			}
		}

		#region Static
		internal static void DrawSparkline(System.Windows.Media.DrawingContext dc, Stimulsoft.Base.Drawing.RectangleD rect, Stimulsoft.Report.Components.StiSparkline sparkline, float zoom)
		{
			var painter = new StiWpfContextPainter(dc);
			var context = new Stimulsoft.Base.Context.StiContext(painter, false, true, sparkline.IsPrinting, zoom);

			RenderSparkline(context, rect, sparkline, zoom);
		}
		#endregion

		#region Static
		internal static void RenderSparkline(Stimulsoft.Base.Context.StiContext context, Stimulsoft.Base.Drawing.RectangleD rect, Stimulsoft.Report.Components.StiSparkline sparkline, float zoom)
		{
			var values = sparkline.FetchValues();
			var positiveColor = sparkline.PositiveColor;
			var negativeColor = sparkline.NegativeColor;

			// Only a style of this name that is an StiIndicatorStyle replaces both colors; with no
			// match, or another style type, the component's own colors stay.
			if (!string.IsNullOrEmpty(sparkline.ComponentStyle))
			{
				var style = sparkline.Report.Styles.ToList().FirstOrDefault(x => x.Name == sparkline.ComponentStyle) as Stimulsoft.Report.StiIndicatorStyle;
				if (style != null)
				{
					positiveColor = style.PositiveColor;
					negativeColor = style.NegativeColor;
				}
			}

			switch (sparkline.Type)
			{
				case Stimulsoft.Report.Components.StiSparklineType.Column:
					StiColumnSparklinesCellPainter.Draw(context, rect, values, positiveColor, negativeColor);
					break;

				case Stimulsoft.Report.Components.StiSparklineType.Line:
					// Line and Area share one painter; the bool chooses the filled area, and both
					// use only the positive color.
					StiLineSparklinesCellPainter.Draw(context, rect, values, zoom, positiveColor, false, sparkline.ShowFirstLastPoints, sparkline.ShowHighLowPoints);
					break;

				case Stimulsoft.Report.Components.StiSparklineType.Area:
					StiLineSparklinesCellPainter.Draw(context, rect, values, zoom, positiveColor, true, sparkline.ShowFirstLastPoints, sparkline.ShowHighLowPoints);
					break;

				case Stimulsoft.Report.Components.StiSparklineType.WinLoss:
					StiWinLossSparklinesCellPainter.Draw(context, rect, values, positiveColor, negativeColor);
					break;

				// A sparkline type outside the four handled ones throws.
				default:
					throw new Stimulsoft.Data.Exceptions.StiTypeNotRecognizedException(sparkline.Type);
			}
			context.Render(rect.ToRectangleF());
		}
		#endregion

	}
}
