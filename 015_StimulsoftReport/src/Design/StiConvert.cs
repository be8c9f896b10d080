/*
 * Converts between designer screen values and page coordinates for the current page of the
 * designer's report. Screen values are hundredths of an inch scaled by the page zoom. Page values
 * are in the page's unit and measured from the top-left margin. Point conversions apply the
 * margins; size conversions do not.
 */
using Stimulsoft.Base.Drawing;
using System.Drawing;
namespace Stimulsoft.Report.Design
{
	public class StiConvert
	{
		/// <summary>
		/// Divides by zoom, converts hundredths of an inch into the page unit, then subtracts the
		/// left margin. For example, at zoom 2 an x of 200 gives 100 hundredths, which is 1 inch;
		/// with a 0.5-inch left margin the result is 0.5.
		/// </summary>
		public static double XToPage(StiDesignerControl designer, int x)
		{
			return designer.Report.GetCurrentPage().Unit.ConvertFromHInches(x / designer.Report.GetCurrentPage().Zoom) - 
				designer.Report.GetCurrentPage().Margins.Left;
		}

		public static double YToPage(StiDesignerControl designer, int y)
		{
            return designer.Report.GetCurrentPage().Unit.ConvertFromHInches(y / designer.Report.GetCurrentPage().Zoom) - 
				designer.Report.GetCurrentPage().Margins.Top;
		}

		/// <summary>
		/// Reverses XToPage by adding the left margin back, converting to hundredths and
		/// multiplying by zoom. The result is truncated to int, so a round trip can lose a
		/// fraction.
		/// </summary>
		public static int XToScreen(StiDesignerControl designer, double x)
		{
			return (int)(designer.Report.GetCurrentPage().Unit.ConvertToHInches(x + 
				designer.Report.GetCurrentPage().Margins.Left) * designer.Report.GetCurrentPage().Zoom);
		}

		public static int YToScreen(StiDesignerControl designer, double y)
		{
			return (int)(designer.Report.GetCurrentPage().Unit.ConvertToHInches(y + 
				designer.Report.GetCurrentPage().Margins.Top) * designer.Report.GetCurrentPage().Zoom);
		}

		/// <summary>
		/// Width and height are scaled by zoom only, without the margin offset that applies to the
		/// corner.
		/// </summary>
		public static RectangleD RectangleToPage(StiDesignerControl designer, Rectangle rectangle)
		{
			return new RectangleD(
				XToPage(designer, rectangle.X), 
				YToPage(designer, rectangle.Y),
                designer.Report.GetCurrentPage().Unit.ConvertFromHInches(rectangle.Width) / designer.Report.GetCurrentPage().Zoom, 
                designer.Report.GetCurrentPage().Unit.ConvertFromHInches(rectangle.Height) / designer.Report.GetCurrentPage().Zoom);
		}

		public static Rectangle RectangleToScreen(StiDesignerControl designer, RectangleD rectangle)
		{
			return new Rectangle(
				XToScreen(designer, rectangle.X), 
				YToScreen(designer, rectangle.Y),
				(int)(designer.Report.GetCurrentPage().Unit.ConvertToHInches(rectangle.Width) * designer.Report.GetCurrentPage().Zoom),
				(int)(designer.Report.GetCurrentPage().Unit.ConvertToHInches(rectangle.Height) * designer.Report.GetCurrentPage().Zoom));
		}

		#region Ctor
		/// <summary>
		/// All members are static, so instances are not needed.
		/// </summary>
		private StiConvert()
		{
		}
		#endregion
	}
}
