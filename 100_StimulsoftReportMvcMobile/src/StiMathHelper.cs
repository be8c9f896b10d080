/*
 * Converts a component's paint rectangle into an integer "x,y,width,height" string. The rounding
 * keeps the rounded edges consistent with the fractional position. RoundXY rounds a coordinate and
 * hands its leftover fraction and rounding decision to RoundWH. RoundWH then rounds the matching
 * size so the far edge lands where it would have. Band rectangles are first stretched by a
 * multiple of the page grid size.
 */
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.MvcMobile
{
	/// <summary>
	/// Mathematical helper for calculate image tag sizes
	/// </summary>
	internal static class StiMathHelper
	{
        #region .Methods
        /// <summary>
        /// Returns string presentation ready to using for string style
        /// </summary>
        public static string GetRectangleDStr(StiComponent comp)
        {
            RectangleD rect = comp.GetPaintRectangle(true, false, true);

            // Components that do not implement IStiBorder count as borderless; a non-default
            // border adds one unit to width and height below.
            bool isZeroBorder = comp is IStiBorder ? ((IStiBorder)comp).Border.IsDefault : true;
            double restX = 0;
            double restY = 0;

            bool isRoundX = false;
            bool isRoundY = false;

            // X and Y must be rounded before width and height, because their leftover fraction and
            // rounding flag feed RoundWH.
            int x = RoundXY(rect.X, ref restX, ref isRoundX);
            int y = RoundXY(rect.Y, ref restY, ref isRoundY);
            int width = RoundWH(rect.Width, restX, isRoundX);
            int height = RoundWH(rect.Height, restY, isRoundY);
            if (!isZeroBorder)
            {
                width++;
                height++;
            }

            return x + "," + y + "," + width + "," + height;
        }

        /// <summary>
        /// Returns string presentation ready to using for string style without border
        /// </summary>
        public static string GetBandRectangleDStr(StiComponent comp)
        {
            RectangleD rect = comp.GetPaintRectangle(true, false, true);
            StiPage page = comp.Page;
            if (comp.IsCross)
            {
                // Cross bands only gain height, 1.5 grid cells converted to hundredths of an inch
                // and scaled by zoom.
                double crossOffset = page.Unit.ConvertToHInches(page.GridSize * 1.5) * page.Zoom;
                rect.Height += crossOffset;
            }
            else
            {
                // Moves the top up by two grid cells and grows the height by the same amount, so
                // the bottom edge stays put.
                double verticalOffset = page.Unit.ConvertToHInches(page.GridSize * 2) * page.Zoom;
                rect.Y -= verticalOffset;
                rect.Height += verticalOffset;
            }

            double restX = 0;
            double restY = 0;

            bool isRoundX = false;
            bool isRoundY = false;

            int x = RoundXY(rect.X, ref restX, ref isRoundX);
            int y = RoundXY(rect.Y, ref restY, ref isRoundY);
            int width = RoundWH(rect.Width, restX, isRoundX);
            int height = RoundWH(rect.Height, restY, isRoundY);
            // Band rectangles always get one extra unit, with no border check.
            width++;
            height++;

            return x + "," + y + "," + width + "," + height;
        }

        /// <summary>
        /// Truncates toward zero and rounds up only when the fraction exceeds 0.501953, then keeps
        /// the unused part in rest; for example, 10.7 gives 11, with rest 0.198047 and isRound
        /// true.
        /// </summary>
        private static int RoundXY(double value, ref double rest, ref bool isRound)
        {
            int intValue = (int)value;
            rest = value - intValue;
            int res = 0;
            if (rest > 0.501953)
            {
                res = intValue + 1;
                rest -= 0.501953;
                isRound = true;
            }
            else
            {
                res = intValue;
                isRound = false;
            }

            return res;
        }

        private static int RoundWH(double value, double rest, bool isRound)
        {
            // The size's fraction plus the coordinate's leftover must reach 1 after a coordinate
            // round-up, otherwise 0.501953; continuing the example, width 20.9 gives 0.9 +
            // 0.198047 ≥ 1, so 21, keeping the right edge at 32.
            double res = isRound ? 1d : 0.501953;
            int intValue = (int)value;
            double diffValue = value - intValue;
            diffValue += rest;
            if (diffValue >= res)
                return intValue + 1;
            else
                return intValue;
        }
        #endregion
    }
}
