/*
 * Hit-tests a band in the report designer and turns a point into a designer action: clicking the
 * band's resize square, selecting the band, or nothing. Both methods build the same handle square,
 * centered on the bottom edge of the band's select rectangle. They then move it to the client top
 * edge for page footers docked to the bottom, and to the right edge, vertically centered, for
 * cross bands. GetActionFromPoint takes coordinates already in the component's space, while
 * PointInRect takes screen pixels and maps both the point and the rectangles into page space. The
 * square is tested before the band, so it wins where the two overlap.
 */
#region Using directives

using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Schema;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

using Stimulsoft.Base.Design;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	public class StiBandDesigner : StiComponentDesigner
	{
		#region Methods
		public override StiAction GetActionFromPoint(double x, double y, StiComponent component)
		{
            StiBand band = component as StiBand;
			
			// The handle size is 10 hundredths of an inch in page units, divided by zoom so it
			// keeps the same size on screen, then enlarged by 20 percent; with a
			// hundredths-of-inch unit at zoom 2 this gives 10 / 2 * 1.2 = 6.
			double squareSize = component.Page.Unit.ConvertFromHInches(10) / component.Page.Zoom * 1.2d;
			
			RectangleD r = component.SelectRectangle;
            // The default square is one handle wide and centered horizontally. It starts one
            // handle above the bottom edge and is two handles tall, so it reaches as far below the
            // band as above it.
            RectangleD sr = new RectangleD(
                r.Left + r.Width / 2 - squareSize / 2,
                r.Bottom - squareSize,
                squareSize,
                squareSize * 2);

            // For a footer docked to the page bottom, r becomes the client rectangle, so Select is
            // tested against it. The handle sits on that rectangle's top edge, half above and half
            // below.
            if ((band is StiPageFooterBand) && StiOptions.Engine.DockPageFooterToBottom)
            {
                r = component.ClientRectangle;
                sr = new RectangleD(
                    r.Left + r.Width / 2 - squareSize / 2,
                    r.Top - squareSize / 2,
                    squareSize,
                    squareSize);
            }

            // For a cross band the handle is two handles wide, half inside and half outside the
            // right edge, and vertically centered.
            if (band.IsCross)
            {
                RectangleD cr = component.ClientRectangle;
                sr = new RectangleD(
                    cr.Right - squareSize,
                    component.ClientRectangle.Top + component.ClientRectangle.Height / 2 - squareSize / 2,
                    squareSize * 2,
                    squareSize);
            }
			
			if (sr.Contains(x, y))
			{
                // The cross check comes first, so a cross band's square never yields the page
                // footer action.
                if (component.IsCross)
                {
                    return StiAction.ClickOnGrowCrossBandSquare;
                }
                else if ((band is StiPageFooterBand) && StiOptions.Engine.DockPageFooterToBottom)
                {
                    return StiAction.ClickOnPageFooterBandSquare;
                }

				return StiAction.ClickOnGrowBandSquare;
			}
			else if (r.Contains(x, y)) return StiAction.Select;
			
			return StiAction.None;
		}

		public override StiAction PointInRect(IStiDesignerBase designer, StiComponent comp, int x, int y)
		{
            StiBand band = comp as StiBand;
			
			// The base here is 4 hundredths of an inch, which gives a smaller handle than the 10
			// used in GetActionFromPoint.
			double squareSize = comp.Page.Unit.ConvertFromHInches(4) / comp.Page.Zoom * 1.2d;
			
			RectangleD r = comp.SelectRectangle;

			// The mouse position arrives in screen pixels and becomes page coordinates here, so
			// the rectangles must be moved into the same space before the test.
			double xx = designer.XToPage(x);
			double yy = designer.YToPage(y);
			
			RectangleD sr = new RectangleD(
				r.Left + r.Width / 2 - squareSize / 2, 
				r.Bottom - squareSize, 
				squareSize, 
				squareSize * 2);

            if ((band is StiPageFooterBand) && StiOptions.Engine.DockPageFooterToBottom)
            {
                r = comp.ClientRectangle;
                sr = new RectangleD(
                    r.Left + r.Width / 2 - squareSize / 2,
                    r.Top - squareSize / 2,
                    squareSize,
                    squareSize);
            }

            if (band.IsCross)
            {
                RectangleD cr = comp.ClientRectangle;
                sr = new RectangleD(
                    cr.Right - squareSize,
                    comp.ClientRectangle.Top + comp.ClientRectangle.Height / 2 - squareSize / 2,
                    squareSize * 2,
                    squareSize);
            }
			
			// Both rectangles were built in component space; ComponentToPage puts them in the page
			// space of xx and yy.
			sr = comp.ComponentToPage(sr);
			r = comp.ComponentToPage(r);
			
			if (sr.Contains(xx, yy))
			{
                if (comp.IsCross)
                {
                    return StiAction.ClickOnGrowCrossBandSquare;
                }
                else if ((band is StiPageFooterBand) && StiOptions.Engine.DockPageFooterToBottom)
                {
                    return StiAction.ClickOnPageFooterBandSquare;
                }

                return StiAction.ClickOnGrowBandSquare;
			}
			else if (r.Contains(xx, yy)) return StiAction.Select;
			
			return StiAction.None;
		}

		public StiBandDesigner(IStiDesignerBase designer) : base(designer)
		{
		}
		#endregion
	}
}
