/*
 * Shows and hides the size and position markers drawn around the current selection on a report
 * page view. UpdateDimensionLines merges the selected components' paint rectangles (used for
 * placement) and offset client rectangles (used for the position text). It then picks which sides
 * get a size marker from the report's current action and builds each marker strip in page units
 * with a grid-based padding. Finally it converts each strip with ConvertToHInches and assigns it
 * to one of the five dimension controls on the view. IsAllowLocationDimensionLine gates the
 * position marker, and GetUnitValueString formats every number shown.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using System;
using ObtaFen.Controls;

namespace ObtaFen.Visuals
{
    static class StiCloudDimensionLinesHelper
    {
        /// <summary>
        /// True for Move and for SizeLeft, SizeTop, SizeLeftTop, SizeLeftBottom and SizeRightTop;
        /// every other action, including SizeRight, SizeBottom and SizeRightBottom, gives false.
        /// </summary>
        public static bool IsAllowLocationDimensionLine(StiAction action)
        {
            switch (action)
            {
                case StiAction.Move:
                case StiAction.SizeLeft:
                case StiAction.SizeTop:
                case StiAction.SizeLeftTop:
                case StiAction.SizeLeftBottom:
                case StiAction.SizeRightTop:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Centimetre and inch pages show "F" formatting (culture-dependent decimals, e.g. 1.234
        /// gives "1.23"), but only for values of at least 0.2 and only on pages that are not
        /// IStiForm. Everything else is rounded to a whole number, e.g. 0.15 cm gives "0" and 15.6
        /// gives "16". Math.Round uses banker's rounding here, so 2.5 gives "2".
        /// </summary>
        private static string GetUnitValueString(double value, StiPage page)
        {
            if (page.Unit is StiCentimetersUnit || page.Unit is StiInchesUnit)
            {
                if (value >= 0.2 && !(page is IStiForm))
                {
                    return ((decimal)value).ToString("F");
                }
            }
            return ((int)System.Math.Round(value, 0)).ToString();
        }

        public static void UpdateDimensionLines(StiCloudPageViewControl pageView)
        {
            var page = pageView.Page;
            // Returning here leaves any markers already shown in their current state; nothing is
            // hidden.
            if (!page.Report.Info.ShowDimensionLines) return;

            var isBandExist = false;
            var isCrossExist = false;
            RectangleD rect = RectangleD.Empty;
            StiComponentsCollection components = page.GetSelectedComponents();

            RectangleD dockRect = RectangleD.Empty;

            // The first component seeds rect and dockRect, and each later one is merged in with
            // FitToRectangle. rect follows paint geometry, while dockRect follows client
            // rectangles shifted by the page offset.
            foreach (StiComponent c in components)
            {
                if (c is StiBand) isBandExist = true;
                if (c.IsCross) isCrossExist = true;

                RectangleD paintRect = c.GetPaintRectangle(false, false);
                RectangleD clientRect = c.ClientRectangle;
                // A component without a page gets an empty offset.
                RectangleD offset = (c.Page == null) ? RectangleD.Empty : c.Page.OffsetRectangle;
                clientRect = StiComponent.DoOffsetRect(c, clientRect, offset);

                if (rect.IsEmpty)
                {
                    rect = paintRect;
                }
                else
                {
                    rect = rect.FitToRectangle(paintRect);
                }

                if (dockRect.IsEmpty)
                {
                    dockRect = clientRect;
                }
                else
                {
                    dockRect = dockRect.FitToRectangle(clientRect);
                }
            }

            // An empty selection, or one with both width and height zero, returns without touching
            // the markers. A selection with only one zero dimension still continues.
            if (rect.IsEmpty) return;
            if (rect.Width == 0 && rect.Height == 0) return;

            // The padding is the grid size clamped between the unit equivalents of 6 and 20. The
            // Min is applied before the Max, so the lower bound wins if the two ever cross.
            var scale = page.GridSize;
            scale = System.Math.Min(scale, page.Unit.ConvertFromHInches(20d));
            scale = System.Math.Max(scale, page.Unit.ConvertFromHInches(6d));

            var leftRect = rect;
            var topRect = rect;

            leftRect.Inflate(scale * 2, 0);
            topRect.Inflate(0, scale * 2);

            // hWidth and vHeight are half the growth from Inflate, which is the width of one side
            // strip. For example, with scale 10, hWidth is 20 whichever way Inflate splits the
            // growth.
            var hWidth = (leftRect.Width - rect.Width) / 2;
            var vHeight = (topRect.Height - rect.Height) / 2;

            var isLeftExist = false;
            var isRightExist = false;
            var isTopExist = false;
            var isBottomExist = false;
            // SizeLeft and SizeRight show only the bottom (width) marker, and SizeTop and
            // SizeBottom show only the right (height) marker. Corner resizes show two markers, and
            // Move or any other action shows none of the four side markers.
            switch (page.Report.Info.CurrentAction)
            {
                case StiAction.SizeBottom:
                    {
                        isRightExist = true;
                        break;
                    }

                case StiAction.SizeLeft:
                    {
                        isBottomExist = true;
                        break;
                    }

                case StiAction.SizeLeftBottom:
                    {
                        isLeftExist = true;
                        isBottomExist = true;
                        break;
                    }

                case StiAction.SizeLeftTop:
                    {
                        isLeftExist = true;
                        isTopExist = true;
                        break;
                    }

                case StiAction.SizeRight:
                    {
                        isBottomExist = true;
                        break;
                    }

                case StiAction.SizeRightBottom:
                    {
                        isRightExist = true;
                        isBottomExist = true;
                        break;
                    }

                case StiAction.SizeRightTop:
                    {
                        isTopExist = true;
                        isRightExist = true;
                        break;
                    }

                case StiAction.SizeTop:
                    {
                        isRightExist = true;
                        break;
                    }
            }

            // With a cross component selected, the width marker moves from the bottom to the top.
            if (isCrossExist)
            {
                if (isBottomExist)
                {
                    isTopExist = true;
                    isBottomExist = false;
                }
            }

            #region Locations

            // If a side's strip is empty, that control is neither shown nor hidden and keeps its
            // previous state. The left and right titles give the selection height, and the top and
            // bottom titles give its width.
            if (isLeftExist)
            {
                var rectLeft = new RectangleD(leftRect.X, leftRect.Y, hWidth, leftRect.Height);
                if (!rectLeft.IsEmpty)
                {
                    rectLeft = page.Unit.ConvertToHInches(rectLeft);
                    pageView.dimensionLeft.Rect = StiRectangleHelper.RectangleDToRect(rectLeft);
                    pageView.dimensionLeft.Title = GetUnitValueString(rect.Height, page);
                    pageView.dimensionLeft.Show();
                }
            }
            else
            {
                pageView.dimensionLeft.Hide();
            }

            if (isRightExist)
            {
                // The strip sits just outside the selection's right edge, one hWidth wide.
                var rectRight = new RectangleD(leftRect.Right - hWidth, leftRect.Y, hWidth, leftRect.Height);
                if (!rectRight.IsEmpty)
                {
                    rectRight = page.Unit.ConvertToHInches(rectRight);
                    pageView.dimensionRight.Rect = StiRectangleHelper.RectangleDToRect(rectRight);
                    pageView.dimensionRight.Title = GetUnitValueString(rect.Height, page);
                    pageView.dimensionRight.Show();
                }
            }
            else
            {
                pageView.dimensionRight.Hide();
            }

            if (isTopExist)
            {
                var rectTop = new RectangleD(topRect.X, topRect.Y, topRect.Width, vHeight);
                if (!rectTop.IsEmpty)
                {
                    rectTop = page.Unit.ConvertToHInches(rectTop);
                    pageView.dimensionTop.Rect = StiRectangleHelper.RectangleDToRect(rectTop);
                    pageView.dimensionTop.Title = GetUnitValueString(rect.Width, page);
                    pageView.dimensionTop.Show();
                }
            }
            else
            {
                pageView.dimensionTop.Hide();
            }

            if (isBottomExist)
            {
                // The strip sits just below the selection's bottom edge, one vHeight tall.
                var rectBottom = new RectangleD(topRect.X, topRect.Bottom - vHeight, topRect.Width, vHeight);
                if (!rectBottom.IsEmpty)
                {
                    rectBottom = page.Unit.ConvertToHInches(rectBottom);
                    pageView.dimensionBottom.Rect = StiRectangleHelper.RectangleDToRect(rectBottom);
                    pageView.dimensionBottom.Title = GetUnitValueString(rect.Width, page);
                    pageView.dimensionBottom.Show();
                }
            }
            else
            {
                pageView.dimensionBottom.Hide();
            }
            #endregion

            #region Dock
            var action = page.Report.Info.CurrentAction;
            // The position marker is shown only when no band is selected and the action passes
            // IsAllowLocationDimensionLine.
            if (isBandExist == false && IsAllowLocationDimensionLine(action))
            {
                double locationWidth = scale * 6.5;
                double locationHeight = scale * 1.7;
                // The box is 6.5 × scale wide and 1.7 × scale tall and ends at the selection's
                // top-left corner. For scale 10, that is 65 by 17 to the upper left.
                var rectLocation = new RectangleD(rect.X - locationWidth, rect.Y - locationHeight, locationWidth, locationHeight);
                if (!rectLocation.IsEmpty)
                {
                    rectLocation = page.Unit.ConvertToHInches(rectLocation);

                    // The text uses dockRect, the offset client coordinates, rather than the paint
                    // rectangle, and joins left and top with a semicolon.
                    var valueLeft = GetUnitValueString(dockRect.Left, page);
                    var valuetop = GetUnitValueString(dockRect.Top, page);

                    pageView.dimensionLocation.Rect = StiRectangleHelper.RectangleDToRect(rectLocation);
                    pageView.dimensionLocation.Title = $"{valueLeft};{valuetop}";
                    pageView.dimensionLocation.Show();
                }
            }
            else
            {
                pageView.dimensionLocation.Hide();
            }
            #endregion
        }
    }
}
