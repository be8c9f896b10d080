/*
 * Draws an indicator element's placeholder when it has no data, and adds a sort button over its
 * check-box title.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Visuals.Indicator;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;
using System.Drawing;
using Graphics = System.Drawing.Graphics;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
	public class StiIndicatorElementGdiPainter : StiAtomElementGdiPainter
	{
		#region Methods
		public override void PaintCheckBoxTitle(Graphics g, RectangleD rect, IStiElement element)
		{
			base.PaintCheckBoxTitle(g, rect, element);
			StiSortElementGdiPainter.PaintSortButton(g, rect, element);
		}

		public override void PaintEmptyData(Graphics g, RectangleD rect, IStiElement element, double? zoom = null)
		{
			// The placeholder is drawn from a clone, so the light grey glyph colour is set on the
			// copy and not on the element passed in.
			var indicator = ((StiIndicatorElement)element).Clone() as StiIndicatorElement;
			indicator.GlyphColor = Color.FromArgb(240, 240, 240);

			// The visual gets a single iteration with value 0. Its Series becomes the localized
			// Blank caption only when ShowBlanks is on, and otherwise stays unset.
			var list = new List<StiIndicatorIteration>();
			var blankIter = new StiIndicatorIteration
			{
				Value = 0
			};

			if ((element is IStiShowBlanks elementShowBlanks) && elementShowBlanks.ShowBlanks)
				blankIter.Series = StiLocalization.Get("Dashboard", "Blank");

			list.Add(blankIter);

			var indicatorVisual = new StiIndicatorVisual(indicator, list);
			indicatorVisual.Draw(g, rect.ToRectangleF());
		}
		#endregion
	}
}
