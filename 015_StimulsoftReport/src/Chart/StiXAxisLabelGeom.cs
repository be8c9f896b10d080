/*
 * Draws one label of a horizontal chart axis as rotated text inside the cell rectangle it was
 * built with. The constructor stores the axis, text and strip line. Draw then reads the font,
 * format, colour, angle, antialiasing and width from the axis and its label settings, and passes
 * them all to the context's rotated-string call.
 */
using System.Drawing;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
	public class StiXAxisLabelGeom : StiCellGeom
	{
		#region Fields
		private StiXAxis axis;
		private string text;
		private StiStripLine stripLine;
		#endregion

		#region Properties
		public StiXAxis Axis
		{
			get
			{
				return this.axis;
			}
		}

		public string Text
		{
			get
			{
				return this.text;
			}
		}

		public StiStripLine StripLine
		{
			get
			{
				return this.stripLine;
			}
		}
		#endregion

		#region Methods
		public override void Draw(StiContext context)
		{
			Rectangle rect = this.ClientRectangle;
			StiStringFormatGeom format = this.Axis.GetStringFormatGeom(context);
			StiFontGeom fontGeom = this.Axis.GetFontGeom(context);
			StiBrush brush = new StiSolidBrush(this.Axis.Labels.Color);
			StiMarkerAlignment alignment = this.Axis.GetTextAlignment();

			StiRotationMode rotationMode = StiRotationMode.CenterCenter;
			float angle = this.Axis.Labels.Angle;
			// On a top or bottom axis the helper receives both the angle and the rotation mode by
			// reference, so it may change either one.
			if (this.Axis.IsTopSide)
				StiTextRotationHelper.CalculateAngle(StiTextDockMode.Top, ref angle, ref rotationMode);

			if (this.Axis.IsBottomSide)
				StiTextRotationHelper.CalculateAngle(StiTextDockMode.Bottom, ref angle, ref rotationMode);

			// The text is anchored at the top-centre of the cell; integer division means X=10 and
			// Width=41 give 30.
			Point pos = new Point(rect.X + rect.Width / 2, rect.Y);
			// An upside-down label is anchored at the cell centre instead and rotates about its
			// middle.
			if (angle == 180f)
			{
				pos = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
				rotationMode = StiRotationMode.CenterCenter;
			}

			// The angle is negated before drawing, and the label width is scaled by the zoom, so
			// 50 at zoom 2 becomes 100.
			context.DrawRotatedString(
				this.Text,
				fontGeom,
				brush,
				pos,
				format,
				rotationMode,
				-angle,
				this.Axis.Labels.Antialiasing,
				(int)(this.Axis.Labels.Width * context.Options.Zoom));
		}
		#endregion

		public StiXAxisLabelGeom(StiXAxis axis, Rectangle clientRectangle, string text, StiStripLine stripLine)
			:base(clientRectangle)
		{
			this.axis = axis;
			this.text = text;
			this.stripLine = stripLine;
		}
	}
}
