/*
 * Converts coordinates between HInches values and page-unit values on the designer's current page,
 * measured from the page's left and top margins. The page direction converts and then subtracts
 * the margin. The screen direction adds the margin and then converts, so the two are inverses
 * apart from truncation. Each call reads the current page again.
 */
using Stimulsoft.Base.Drawing;

namespace ObtaFen
{
    public static class StiConvert
    {
        public static double XToPage(StiDesignerControl designer, double x)
        {
            var page = designer.Report.GetCurrentPage();
            // Example: if the value converts to 5 units and the left margin is 1, the result is 4.
            return page.Unit.ConvertFromHInches(x) - page.Margins.Left;
        }

        public static double YToPage(StiDesignerControl designer, double y)
        {
            var page = designer.Report.GetCurrentPage();
            return page.Unit.ConvertFromHInches(y) - page.Margins.Top;
        }

        public static int XToScreen(StiDesignerControl designer, double x)
        {
            var page = designer.Report.GetCurrentPage();
            // The cast truncates instead of rounding, so 12.9 becomes 12.
            return (int)page.Unit.ConvertToHInches(x + page.Margins.Left);
        }

        public static int YToScreen(StiDesignerControl designer, double y)
        {
            var page = designer.Report.GetCurrentPage();
            return (int)page.Unit.ConvertToHInches(y + page.Margins.Top);
        }

        /// <summary>
        /// Only the position is shifted by the margins; width and height are converted without an
        /// offset.
        /// </summary>
        public static RectangleD RectangleToPage(StiDesignerControl designer, System.Drawing.Rectangle rectangle)
        {
            var page = designer.Report.GetCurrentPage();
            var unit = page.Unit;
            return new RectangleD(
                unit.ConvertFromHInches(rectangle.X) - page.Margins.Left,
                unit.ConvertFromHInches(rectangle.Y) - page.Margins.Top,
                unit.ConvertFromHInches(rectangle.Width),
                unit.ConvertFromHInches(rectangle.Height));
        }

        public static System.Drawing.Rectangle RectangleToScreen(StiDesignerControl designer, RectangleD rectangle)
        {
            var page = designer.Report.GetCurrentPage();
            var unit = page.Unit;
            // Each field is truncated to an int separately, so converting back to page units may
            // not give the exact original rectangle.
            return new System.Drawing.Rectangle(
                (int)unit.ConvertToHInches(rectangle.X + page.Margins.Left),
                (int)unit.ConvertToHInches(rectangle.Y + page.Margins.Top),
                (int)unit.ConvertToHInches(rectangle.Width),
                (int)unit.ConvertToHInches(rectangle.Height));
        }
    }
}
