/*
 * Draws the placeholder a gauge dashboard element shows when it has no data, choosing one of five
 * layouts by the element's gauge type. Each layout builds a throwaway StiGauge holding one scale
 * whose Maximum is 1, filled with the style's data-empty colour, with major tick labels in the
 * data-empty fore colour. When the element implements IStiShowBlanks with ShowBlanks on, a
 * localized Blank caption is added. For the linear, bullet and half-circular layouts it is a
 * custom tick label at 0.5, and for the full circle it is centred text. The gauge is then drawn
 * through a GDI gauge context painter over the element rectangle at the requested zoom.
 */
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Gauge;
using System.Windows.Forms;
using System.Drawing;
using Font = System.Drawing.Font;
using Graphics = System.Drawing.Graphics;
using StringFormat = System.Drawing.StringFormat;
using StiGaugeElement = Stimulsoft.Dashboard.Components.Gauge.StiGaugeElement;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
	public class StiGaugeElementGdiPainter : StiAtomElementGdiPainter
	{
		#region Methods
		/// <summary>
		/// Draws the base check-box title first and then the sort button from
		/// StiSortElementGdiPainter over the same rectangle, so the button is painted on top of the
		/// title.
		/// </summary>
		public override void PaintCheckBoxTitle(Graphics g, RectangleD rect, IStiElement element)
		{
			base.PaintCheckBoxTitle(g, rect, element);
			StiSortElementGdiPainter.PaintSortButton(g, rect, element);
		}

		/// <summary>
		/// The element must be a StiGaugeElement or the cast throws InvalidCastException. Gauge
		/// types without a case here fall through the switch and nothing is drawn; the zoom,
		/// possibly null, is passed on unchanged.
		/// </summary>
		public override void PaintEmptyData(Graphics g, RectangleD rect, IStiElement element, double? zoom = null)
		{
			var gauge = (StiGaugeElement)element;

			switch (gauge.Type)
			{
				case StiGaugeType.FullCircular:
					this.PaintFullCircularEmptyData(g, rect, element, zoom);
					break;

				case StiGaugeType.HalfCircular:
					this.PaintHalfCircularEmptyData(g, rect, element, zoom);
					break;

				case StiGaugeType.Linear:
					this.PaintLinearEmptyData(g, rect, element, zoom);
					break;

				case StiGaugeType.HorizontalLinear:
					this.PaintHorizontalLinearEmptyData(g, rect, element, zoom);
					break;

				case StiGaugeType.Bullet:
					this.PaintBulletEmptyData(g, rect, element, zoom);
					break;
			}
		}

		/// <summary>
		/// Bullet layout: a horizontal linear scale at 0.85 relative height with a constant width
		/// of 0.1 at both ends. Apart from that height it is built exactly like the horizontal
		/// linear layout, so a change to either should be checked against the other.
		/// </summary>
		private void PaintBulletEmptyData(Graphics g, RectangleD rect, IStiElement element, double? zoom)
		{
			var emptyColor = StiDashboardStyleHelper.GetDataEmptyColor(element);
			var emptyForeColor = StiDashboardStyleHelper.GetDataEmptyForeColor(element);

			var gauge = new StiGauge();

			// MajorInterval equal to Maximum gives one major interval spanning the whole range,
			// and the empty border brush leaves the band with its fill only and no outline.
			var linearScale = new StiLinearScale
			{
				AllowApplyStyle = false,
				RelativeHeight = 0.85f,
				Orientation = Orientation.Horizontal,
				StartWidth = 0.1f,
				EndWidth = 0.1f,
				Maximum = 1,
				MajorInterval = 1,
				BorderBrush = new StiEmptyBrush(),
				Brush = new StiSolidBrush(emptyColor)
			};

			var majorTick = new StiLinearTickLabelMajor
			{
				AllowApplyStyle = false,
				TextBrush = new StiSolidBrush(emptyForeColor)
			};
			linearScale.Items.Add(majorTick);

			// The pattern match both tests that the element supports blanks and reads its flag;
			// elements without IStiShowBlanks never get the Blank caption.
			if (element is IStiShowBlanks elementShowBlanks && elementShowBlanks.ShowBlanks)
			{
				var blankTickLabel = new StiLinearTickLabelCustom
				{
					Offset = 0.1f,
					Font = new Font("Arial", 14),
					TextBrush = new StiSolidBrush(emptyForeColor),
					Placement = StiPlacement.Outside,
					TextObj = StiLocalization.Get("Dashboard", "Blank")
				};
				// The caption is placed by value: 0.5 sits halfway along a scale whose Maximum is
				// 1, and Placement Outside with Offset 0.1 moves it off the band. TextObj carries
				// the same localized string.
				blankTickLabel.Values.Add(new StiLinearTickLabelCustomValue(0.5f, StiLocalization.Get("Dashboard", "Blank")));
				linearScale.Items.Add(blankTickLabel);
			}

			gauge.Scales.Add(linearScale);

			// A null zoom is treated as a factor of 1, and a given zoom is narrowed from double to
			// float for the gauge painter.
			float zoomValue = (zoom == null) ? 1 : (float)zoom.Value;
			var gaugePainter = new Stimulsoft.Gauge.Painters.StiGdiGaugeContextPainter(g, gauge, rect.ToRectangleF(), zoomValue);
			gauge.DrawGauge(gaugePainter);
			gaugePainter.Render();
		}

		/// <summary>
		/// Horizontal linear layout: the same scale as the bullet layout but taller, at 0.92
		/// relative height.
		/// </summary>
		private void PaintHorizontalLinearEmptyData(Graphics g, RectangleD rect, IStiElement element, double? zoom)
		{
			var emptyColor = StiDashboardStyleHelper.GetDataEmptyColor(element);
			var emptyForeColor = StiDashboardStyleHelper.GetDataEmptyForeColor(element);

			var gauge = new StiGauge();

			var linearScale = new StiLinearScale
			{
				AllowApplyStyle = false,
				RelativeHeight = 0.92f,
				Orientation = Orientation.Horizontal,
				StartWidth = 0.1f,
				EndWidth = 0.1f,
				Maximum = 1,
				MajorInterval = 1,
				BorderBrush = new StiEmptyBrush(),
				Brush = new StiSolidBrush(emptyColor)
			};

			var majorTick = new StiLinearTickLabelMajor
			{
				AllowApplyStyle = false,
				TextBrush = new StiSolidBrush(emptyForeColor)
			};
			linearScale.Items.Add(majorTick);

			if (element is IStiShowBlanks elementShowBlanks && elementShowBlanks.ShowBlanks)
			{
				var blankTickLabel = new StiLinearTickLabelCustom
				{
					Offset = 0.1f,
					Font = new Font("Arial", 14),
					TextBrush = new StiSolidBrush(emptyForeColor),
					Placement = StiPlacement.Outside,
					TextObj = StiLocalization.Get("Dashboard", "Blank")
				};
				blankTickLabel.Values.Add(new StiLinearTickLabelCustomValue(0.5f, StiLocalization.Get("Dashboard", "Blank")));
				linearScale.Items.Add(blankTickLabel);
			}

			gauge.Scales.Add(linearScale);

			float zoomValue = (zoom == null) ? 1 : (float)zoom.Value;
			var gaugePainter = new Stimulsoft.Gauge.Painters.StiGdiGaugeContextPainter(g, gauge, rect.ToRectangleF(), zoomValue);
			gauge.DrawGauge(gaugePainter);
			gaugePainter.Render();
		}

		/// <summary>
		/// Vertical linear layout at 0.84 relative height; unlike the horizontal layouts, its Blank
		/// caption has no Offset and is placed Inside the scale.
		/// </summary>
		private void PaintLinearEmptyData(Graphics g, RectangleD rect, IStiElement element, double? zoom)
		{
			var emptyColor = StiDashboardStyleHelper.GetDataEmptyColor(element);
			var emptyForeColor = StiDashboardStyleHelper.GetDataEmptyForeColor(element);

			var gauge = new StiGauge();

			var linearScale = new StiLinearScale
			{
				AllowApplyStyle = false,
				RelativeHeight = 0.84f,
				Orientation = Orientation.Vertical,
				StartWidth = 0.1f,
				EndWidth = 0.1f,
				Maximum = 1,
				MajorInterval = 1,
				BorderBrush = new StiEmptyBrush(),
				Brush = new StiSolidBrush(emptyColor)
			};

			var majorTick = new StiLinearTickLabelMajor
			{
				AllowApplyStyle = false,
				TextBrush = new StiSolidBrush(emptyForeColor)
			};
			linearScale.Items.Add(majorTick);

			if (element is IStiShowBlanks elementShowBlanks && elementShowBlanks.ShowBlanks)
			{
				var blankTickLabel = new StiLinearTickLabelCustom
				{
					Font = new Font("Arial", 14),
					TextBrush = new StiSolidBrush(emptyForeColor),
					Placement = StiPlacement.Inside,
					TextObj = StiLocalization.Get("Dashboard", "Blank")
				};
				blankTickLabel.Values.Add(new StiLinearTickLabelCustomValue(0.5f, StiLocalization.Get("Dashboard", "Blank")));
				linearScale.Items.Add(blankTickLabel);
			}

			gauge.Scales.Add(linearScale);

			float zoomValue = (zoom == null) ? 1 : (float)zoom.Value;
			var gaugePainter = new Stimulsoft.Gauge.Painters.StiGdiGaugeContextPainter(g, gauge, rect.ToRectangleF(), zoomValue);
			gauge.DrawGauge(gaugePainter);
			gaugePainter.Render();
		}

		/// <summary>
		/// Half-circular layout: a 180-degree arc starting at 180 degrees, so the Blank label at
		/// 0.5 on the 0 to 1 range lands halfway along it, at 270 degrees. The centre is at (0.5,
		/// 0.7) and the radius is 0.92, both in relative units.
		/// </summary>
		private void PaintHalfCircularEmptyData(Graphics g, RectangleD rect, IStiElement element, double? zoom)
		{
			var emptyColor = StiDashboardStyleHelper.GetDataEmptyColor(element);
			var emptyForeColor = StiDashboardStyleHelper.GetDataEmptyForeColor(element);

			var gauge = new StiGauge();

			var radialScale = new StiRadialScale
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
				Brush = new StiSolidBrush(emptyColor)
			};

			var majorTick = new StiRadialTickLabelMajor
			{
				AllowApplyStyle = false,
				TextBrush = new StiSolidBrush(emptyForeColor)
			};
			radialScale.Items.Add(majorTick);

			if (element is IStiShowBlanks elementShowBlanks && elementShowBlanks.ShowBlanks)
			{
				var blankTickLabel = new StiRadialTickLabelCustom
				{
					Offset = 0.8f,
					Font = new Font("Arial", 14),
					TextBrush = new StiSolidBrush(emptyForeColor),
					Placement = StiPlacement.Inside
				};
				// Unlike the linear captions, no TextObj is set here; the text comes only from the
				// custom value.
				blankTickLabel.Values.Add(new StiRadialTickLabelCustomValue(0.5f, StiLocalization.Get("Dashboard", "Blank")));
				radialScale.Items.Add(blankTickLabel);
			}

			gauge.Scales.Add(radialScale);

			float zoomValue = (zoom == null) ? 1 : (float)zoom.Value;
			var gaugePainter = new Stimulsoft.Gauge.Painters.StiGdiGaugeContextPainter(g, gauge, rect.ToRectangleF(), zoomValue);
			gauge.DrawGauge(gaugePainter);
			gaugePainter.Render();
		}

		/// <summary>
		/// Full-circular layout: a 300-degree arc starting at 120 degrees ends at 420, that is at
		/// 60 degrees, which leaves a 60-degree gap. Center and Radius keep their defaults.
		/// </summary>
		private void PaintFullCircularEmptyData(Graphics g, RectangleD rect, IStiElement element, double? zoom)
		{
			var emptyColor = StiDashboardStyleHelper.GetDataEmptyColor(element);
			var emptyForeColor = StiDashboardStyleHelper.GetDataEmptyForeColor(element);

			var gauge = new StiGauge();
			var radialScale = new StiRadialScale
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
				Brush = new StiSolidBrush(emptyColor)
			};

			var majorTick = new StiRadialTickLabelMajor
			{
				AllowApplyStyle = false,
				TextBrush = new StiSolidBrush(emptyForeColor)
			};
			radialScale.Items.Add(majorTick);

			gauge.Scales.Add(radialScale);

			var zoomValue = (zoom == null) ? 1f : (float)zoom.Value;
			var gaugePainter = new Stimulsoft.Gauge.Painters.StiGdiGaugeContextPainter(g, gauge,
				rect.ToRectangleF(), zoomValue);
			gauge.DrawGauge(gaugePainter);
			gaugePainter.Render();

			// Here Blank is not a tick label but text drawn straight onto g after Render. It is
			// centred both ways in the whole element rectangle, so it sits over the finished
			// gauge.
			if (element is IStiShowBlanks elementShowBlanks && elementShowBlanks.ShowBlanks)
			{
				var blankString = StiLocalization.Get("Dashboard", "Blank");
				// The font size follows zoom when one is given and otherwise the element's own
				// Zoom, whereas the gauge painter above falls back to 1. The font and the format
				// are disposed when the block ends.
				using (var blankStringFont = StiElementConsts.DragDrop.Font.GetGdiFont(zoom ?? element.Zoom, 14))
				using (var format = new StringFormat())
				{
					format.LineAlignment = StringAlignment.Center;
					format.Alignment = StringAlignment.Center;

					StiTextDrawing.DrawString(g, blankString, blankStringFont, emptyForeColor, rect, format);
				}
			}
		}
		#endregion
	}
}
