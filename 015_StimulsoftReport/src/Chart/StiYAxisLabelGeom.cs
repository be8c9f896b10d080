/*
 * Draws one label of a vertical chart axis as rotated text in its cell rectangle. The constructor
 * stores the axis, text and strip line. Draw takes the font, format, colour and width from the
 * axis, anchors the text at mid-height on the cell's left or right edge, and passes it to the
 * context's rotated-string call.
 */
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Chart
{
	public class StiYAxisLabelGeom : StiCellGeom
	{
		#region Fields
		private StiYAxis axis;
		private string text;
		private StiStripLine stripLine;
		#endregion

		#region Properties
		public StiYAxis Axis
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

			StiRotationMode rotationMode;
			PointF pos;
			float angle = this.Axis.Labels.Angle;
			// The anchor edge follows the text alignment. The angle is flipped when the alignment
			// matches the axis side, so after the final negation a right axis with right
			// alignment, or a left axis with left alignment, draws at +Angle and the other two
			// cases draw at -Angle.
			if (this.Axis is StiYRightAxis)
			{
				if (alignment == StiMarkerAlignment.Right)
				{
					rotationMode = StiRotationMode.RightCenter;
					// rect.Height / 2 is integer division, so Y=5 and Height=15 give a Y of 12.
					pos = new PointF(rect.Right, rect.Y + rect.Height / 2);
					angle = -angle;
				}
				else
				{
					rotationMode = StiRotationMode.LeftCenter;
					pos = new PointF(rect.X, rect.Y + rect.Height / 2);
				}
			}
			else
			{
				if (alignment == StiMarkerAlignment.Right)
				{
					rotationMode = StiRotationMode.RightCenter;
					pos = new PointF(rect.Right, rect.Y + rect.Height / 2);
				}
				else
				{
					rotationMode = StiRotationMode.LeftCenter;
					pos = new PointF(rect.X, rect.Y + rect.Height / 2);
					angle = -angle;
				}
			}

			// As on the X axis, the label width is scaled by the zoom before it is passed on.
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

		public StiYAxisLabelGeom(StiYAxis axis, Rectangle clientRectangle, string text, StiStripLine stripLine)
			:base(clientRectangle)
		{
			this.axis = axis;
			this.text = text;
			this.stripLine = stripLine;
		}
	}
}
