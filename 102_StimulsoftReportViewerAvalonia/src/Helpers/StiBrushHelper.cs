/*
 * Converts a report StiBrush into an Avalonia IBrush. Solid brushes become solid color brushes.
 * Gradient brushes become a linear gradient with two stops. Glare brushes become a three-stop
 * gradient that returns to the start color. Null, empty, hatch and unknown brushes give null. With
 * nullIfTransparent, a solid brush with zero alpha, or a gradient or glare brush whose start and
 * end colors both have zero alpha, also gives null.
 */
using Avalonia;
using Avalonia.Media;
using Stimulsoft.Base.Drawing;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    public static class StiBrushHelper
    {
        #region Methods
        public static IBrush ToBrush(this StiBrush brush, bool nullIfTransparent = false)
        {
            if (brush is StiEmptyBrush)
                return null;

            if (brush is StiSolidBrush brushSolid)
            {
                if (nullIfTransparent && brushSolid.Color.A == 0) return null;

                return StiColorHelper.ToBrush(brushSolid.Color);
            }

            if (brush is StiGradientBrush brushGrad)
            {
                if (nullIfTransparent && brushGrad.StartColor.A == 0 && brushGrad.EndColor.A == 0)
                    return null;

                var grBrush = new LinearGradientBrush();
                grBrush.GradientStops.Add(new GradientStop(StiColorHelper.ToColor(brushGrad.StartColor), 0));
                grBrush.GradientStops.Add(new GradientStop(StiColorHelper.ToColor(brushGrad.EndColor), 1));
                grBrush.StartPoint = new RelativePoint(0, 0, RelativeUnit.Relative);
                grBrush.EndPoint = EndPointFromAngle(brushGrad.Angle);

                return grBrush;
            }

            if (brush is StiHatchBrush)
                return null;

            if (brush is StiGlareBrush brushGlare)
            {
                if (nullIfTransparent && brushGlare.StartColor.A == 0 && brushGlare.EndColor.A == 0)
                    return null;

                var grBrush = new LinearGradientBrush();
                grBrush.GradientStops.Add(new GradientStop(StiColorHelper.ToColor(brushGlare.StartColor), 0));
                // The end color sits at the Focus offset and the start color repeats at 1, so the
                // glare fades out and back.
                grBrush.GradientStops.Add(new GradientStop(StiColorHelper.ToColor(brushGlare.EndColor), brushGlare.Focus));
                grBrush.GradientStops.Add(new GradientStop(StiColorHelper.ToColor(brushGlare.StartColor), 1));
                grBrush.EndPoint = EndPointFromAngle(brushGlare.Angle);

                return grBrush;
            }

            return null;
        }

        /// <summary>
        /// Turns a gradient angle into a relative end point on the unit circle, shifted by 90°. For
        /// example, angle 0 gives (0, 1), so from a start at (0, 0) the gradient runs from top to
        /// bottom.
        /// </summary>
        private static RelativePoint EndPointFromAngle(double angle)
        {
            angle = (angle + 90) / 180 * Math.PI;
            return new RelativePoint(Math.Cos(angle), Math.Sin(angle), RelativeUnit.Relative);
        }
        #endregion
    }
}
