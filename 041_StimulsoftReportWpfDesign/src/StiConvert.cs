/*
 * Converts coordinates and rectangles between HInches values and the current page's own unit,
 * measured from the page margins. The methods converting to the page and to the screen undo each
 * other, except that the screen side truncates to int. Each call fetches the page again from
 * designer.Report.GetCurrentPage(), so results follow whichever page is current at the moment of
 * the call.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.WpfDesign
{
    public static class StiConvert
    {
        public static double XToPage(IStiDesignerBase designer, double x)
        {
            // The value is converted first and the margin subtracted afterwards, because
            // Margins.Left is already in page units.
            return designer.Report.GetCurrentPage().Unit.ConvertFromHInches(x) - designer.Report.GetCurrentPage().Margins.Left;
        }

        public static double YToPage(IStiDesignerBase designer, double y)
        {
            var page = designer.Report.GetCurrentPage();
            return page.Unit.ConvertFromHInches(y) - page.Margins.Top;
        }

        public static int XToScreen(IStiDesignerBase designer, double x)
        {
            var page = designer.Report.GetCurrentPage();
            // The margin is added before converting, and then the result is truncated. For
            // example, with x = 10 and a left margin of 5, ConvertToHInches(15) is cast to int and
            // any fraction is dropped.
            return (int)page.Unit.ConvertToHInches(x + page.Margins.Left);
        }

        public static int YToScreen(IStiDesignerBase designer, double y)
        {
            var page = designer.Report.GetCurrentPage();
            return (int)page.Unit.ConvertToHInches(y + page.Margins.Top);
        }

        public static RectangleD RectangleToPage(IStiDesignerBase designer, System.Drawing.Rectangle rectangle)
        {
            var unit = designer.Report.GetCurrentPage().Unit;

            // Only the origin is shifted by the margins. Width and height are sizes, so they are
            // just converted.
            return new RectangleD(
                XToPage(designer, rectangle.X),
                YToPage(designer, rectangle.Y),
                unit.ConvertFromHInches(rectangle.Width),
                unit.ConvertFromHInches(rectangle.Height));
        }

        public static System.Drawing.Rectangle RectangleToScreen(IStiDesignerBase designer, RectangleD rectangle)
        {
            var unit = designer.Report.GetCurrentPage().Unit;
            
            return new System.Drawing.Rectangle(
                XToScreen(designer, rectangle.X),
                YToScreen(designer, rectangle.Y),
                (int)unit.ConvertToHInches(rectangle.Width),
                (int)unit.ConvertToHInches(rectangle.Height));
        }
    }
}
