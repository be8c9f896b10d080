/*
 * Converts report page measurements into zoomed layout values: margins become a Thickness, and
 * page size becomes an element's width and height.
 */
using System;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Units;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.SL
{
    public sealed class StiMarginsHelper
    {
        #region Method
        /// <summary>
        /// Each margin is converted through a hundredths-of-inch unit, multiplied by the page zoom,
        /// then padded by one. Left and right get one more. If conversion gives 10 at zoom 2, top
        /// and bottom become 21 and left and right 22.
        /// </summary>
        public static Thickness MarginsToSLThickness(StiMargins margins, StiPage page)
        {
            StiUnit unit = new StiHundredthsOfInchUnit();
            Thickness thickness = new Thickness(
                (unit.ConvertToHInches(margins.Left) * page.Zoom) + 1,
                (unit.ConvertToHInches(margins.Top) * page.Zoom) + 1,
                (unit.ConvertToHInches(margins.Right) * page.Zoom) + 1,
                (unit.ConvertToHInches(margins.Bottom) * page.Zoom) + 1);

            thickness.Left += 1;
            thickness.Right += 1;

            return thickness;
        }

        public static void SetSize(FrameworkElement element, StiPage page, double zoom)
        {
            // Scales by the zoom argument, not page.Zoom, before unit conversion. Width is rounded
            // plus one; height is only rounded.
            element.Width = Math.Round(page.Unit.ConvertToHInches(page.Width * zoom)) + 1;
            element.Height = Math.Round(page.Unit.ConvertToHInches(page.Height * zoom));
        }
        #endregion
    }
}
