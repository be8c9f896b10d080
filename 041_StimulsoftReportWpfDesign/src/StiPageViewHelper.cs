/*
 * Works out where a report page sits in the designer view and what margins it has. Sizes are
 * converted through the page's Unit with ConvertToHInches and, when useZoom is set, multiplied by
 * the report's Info.Zoom. Each one-argument overload forwards with useZoom false.
 */
using System;
using System.Windows;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.WpfDesign
{
	internal class StiPageViewHelper
    {
		/// <summary>
		/// Gap between the view origin and the page. It becomes the Rect X and Y and is scaled by
		/// zoom along with the size.
		/// </summary>
		public static double PageViewHorDistance = 10;
        public static double PageViewVerDistance = 10;

        internal static Rect GetPageViewLocation(StiPage page)
		{
			return GetPageViewLocation(page, false);
		}

		internal static Rect GetPageViewLocation(StiPage page, bool useZoom)
		{
			if (page != null)
			{
				double pageWidth = page.Unit.ConvertToHInches(page.DisplayRectangle.Width);
				double pageHeight = page.Unit.ConvertToHInches(page.DisplayRectangle.Height);

				// A selected form page grows by its OffsetRectangle size and is kept at least 112
				// wide and 32 high. For example, a width of 80 plus an offset of 10 gives 90,
				// which is raised to 112.
				if (page is IStiForm && page.IsSelected)
				{
					pageWidth = Math.Max(pageWidth + page.OffsetRectangle.Width, 112d);
					pageHeight = Math.Max(pageHeight + page.OffsetRectangle.Height, 32d);
				}

				// WPF's Rect constructor throws on a negative width or height, so negative sizes
				// are clamped to zero first.
				if (pageWidth < 0) pageWidth = 0;
				if (pageHeight < 0) pageHeight = 0;

				if (useZoom)
				{
					return new Rect(
						PageViewHorDistance * page.Report.Info.Zoom, 
						PageViewVerDistance * page.Report.Info.Zoom, 
						pageWidth * page.Report.Info.Zoom, 
						pageHeight * page.Report.Info.Zoom);
				}
				return new Rect(PageViewHorDistance, PageViewVerDistance, pageWidth, pageHeight);
			}
			return Rect.Empty;
		}

		internal static StiMargins GetPageViewMargins(StiPage page)
		{
			return GetPageViewMargins(page, false);
		}

		internal static StiMargins GetPageViewMargins(StiPage page, bool useZoom)
		{
			if (page != null)
			{
				// Form pages get all-zero margins and skip unit conversion.
				if (page is IStiForm)
					return new StiMargins(0, 0, 0, 0);

				double left = page.Unit.ConvertToHInches(page.Margins.Left);
				double right = page.Unit.ConvertToHInches(page.Margins.Right);
				double top = page.Unit.ConvertToHInches(page.Margins.Top);
				double bottom = page.Unit.ConvertToHInches(page.Margins.Bottom);

				if (useZoom)
				{
					left *= page.Report.Info.Zoom;
					right *= page.Report.Info.Zoom;
					top *= page.Report.Info.Zoom;
					bottom *= page.Report.Info.Zoom;
				}

				// The arguments are passed in the order left, right, top, bottom.
				return new StiMargins(left, right, top, bottom);
			}

			return new StiMargins();
		}
	}
}
