/*
 * Snapshots a cap's width, height, style, fill flag and color as plain fields, and rebuilds a new
 * StiCap from them.
 */
#region Using directives
using System.Drawing;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.UndoRedo
{
	public struct StiCapInfo
	{
		public int Width;
		public int Height;
		public StiCapStyle Style;
		public bool Fill;
		public Color Color;

		public StiCapInfo(StiCap cap)
		{
			this.Width = cap.Width;
			this.Height = cap.Height;
			this.Style = cap.Style;
			this.Fill = cap.Fill;
			this.Color = cap.Color;
		}

		public StiCap ConvertFrom()
		{
			// Arguments go as Width, Style, Height, Fill, Color, which is not the order the fields
			// are declared in.
			return new StiCap(this.Width, this.Style, this.Height, this.Fill, this.Color);
		}
	}
}
