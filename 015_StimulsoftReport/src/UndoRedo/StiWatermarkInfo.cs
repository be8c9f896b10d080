/*
 * Captures a watermark's text, font, brush, angle and image settings as fields and rebuilds a new
 * StiWatermark from them.
 */
#region Using directives
using System;
using System.Drawing;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Print;
#endregion

namespace Stimulsoft.Report.UndoRedo
{
	public class StiWatermarkInfo
	{
		public Font Font;
		/// <summary>
		/// Kept as a brush info and turned back into a brush through StiBrushInfo.ConvertFrom when
		/// the watermark is rebuilt.
		/// </summary>
		public StiBrushInfo TextBrush;
		public string Text;
		public float Angle;
		public bool Enabled;
		public bool ShowImageBehind;
		public bool ShowBehind;
		public bool RightToLeft;

		public double ImageMultipleFactor;
		public Int32 ImageTransparency;
		public Image Image;
		public ContentAlignment ImageAlignment;
		public bool ImageTiling;
		public bool ImageStretch;
		public bool AspectRatio;

		public StiWatermark ConvertFrom()
		{
			// Text-related values go through the constructor, while ShowImageBehind and the image
			// settings are assigned afterwards on the new object.
			StiWatermark wm = new StiWatermark(StiBrushInfo.ConvertFrom(this.TextBrush), this.Text, this.Angle, this.Font, this.ShowBehind, 
				this.Enabled, this.AspectRatio, this.RightToLeft);
			wm.ShowImageBehind = this.ShowImageBehind;

			wm.ImageMultipleFactor = this.ImageMultipleFactor;
			wm.ImageTransparency = this.ImageTransparency;
			wm.Image = this.Image;
			wm.ImageAlignment = this.ImageAlignment;
			wm.ImageTiling = this.ImageTiling;
			wm.ImageStretch = this.ImageStretch;

			return wm;
		}
	}
}
