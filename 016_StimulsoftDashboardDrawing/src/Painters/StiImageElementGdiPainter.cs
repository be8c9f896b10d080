/*
 * Paints an image dashboard element's special states: a half-transparent green default background,
 * nothing at all for the no-result state, and a localized image-not-specified status with the
 * element's identifier when no image is defined.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using System.Drawing;
using Graphics = System.Drawing.Graphics;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
	public class StiImageElementGdiPainter : StiAtomElementGdiPainter
	{
		#region Methods.override
		public override Color DefaultBackgroundColor => Color.FromArgb(50, Color.Green);

		public override void PaintNoResult(Graphics g, RectangleD rect, IStiElement element, double? zoom = null)
		{
		}

		public override void PaintNotDefined(Graphics g, RectangleF rect, IStiElement element, double? zoom = null)
		{
			this.PaintNotDefinedStatus(g, rect, element, Loc.Get("Dashboard", "ImageNotSpecified"), this.GetElementIdent(element));
		}
		#endregion
	}
}
