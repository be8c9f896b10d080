/*
 * Splits a rectangle into a given number of equal tiles for an element, sized so the tiles fill
 * the area. GetLocationRectangles asks GetSimpleRect for a tile size twice, once for the rect and
 * once with width and height swapped, and keeps the larger tile. It then places the tiles left to
 * right and wraps to new rows. GetSimpleRect shrinks a tile to a share of the area, applies a
 * scaled minimum size, and stretches the tile into space that PrepareColumnRow and GetUsingRect
 * find by replaying the same wrapping walk. Results go into a static table that every call shares.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;

namespace Stimulsoft.Dashboard.Helpers
{
    #region ElementLocationHelper

    internal static class StiElementLocationHelper
    {
        #region Methods

        /// <summary>
        /// Returns the bounding box measured from the origin (0,0), not from the first tile: X and
        /// Y stay zero, and only width and height grow to the farthest Right and Bottom. An empty
        /// list gives a zero rectangle.
        /// </summary>
        internal static RectangleD GetSumRectangle(List<RectangleD> listLocationRectangles)
        {
            RectangleD sumRect = new RectangleD(0, 0, 0, 0);
            foreach (RectangleD rectRectangle in listLocationRectangles)
            {
                if (rectRectangle.Right > sumRect.Right)
                {
                    sumRect = new RectangleD(sumRect.X, sumRect.Y, rectRectangle.Right - sumRect.X, sumRect.Height);
                }
                if (rectRectangle.Bottom > sumRect.Bottom)
                {
                    sumRect = new RectangleD(sumRect.X, sumRect.Y, sumRect.Width, rectRectangle.Bottom - sumRect.Y);
                }
            }

            return sumRect;
        }

        /// <summary>
        /// One tile is the whole rect and skips the cache. Example: 400 by 200 at the origin with
        /// three tiles gives 200 by 100 tiles at (0,0), (200,0) and (0,100); the swapped 200 by 400
        /// trial also gives an area of 20000, so it does not win.
        /// </summary>
        internal static List<RectangleD> GetLocationRectangles(RectangleD rect, int countRect, IStiElement element)
        {
            if (countRect == 1)
            {
                return new List<RectangleD>() { rect };
            }

            // Keys hold the rectangle as integers, so rectangles that differ only in fractions may
            // reuse a cached list.
            var elementKey = new StiElementLocationKey(rect, countRect);
            if (hashLocations.Contains(elementKey))
            {
                return hashLocations[elementKey] as List<RectangleD>;
            }

            RectangleD simpleRect = GetSimpleRect(rect, countRect, element);
            RectangleD simpleRotatedRect = GetSimpleRect(new RectangleD(rect.X, rect.Y, rect.Height, rect.Width), countRect, element);

            var sizeSimpleRect = simpleRect.Width * simpleRect.Height;
            var sizeSimpleRotatedRect = simpleRotatedRect.Width * simpleRotatedRect.Height;
            // The rotated trial was sized in swapped space, so its tile is swapped back to fit the
            // real rect; a tie keeps the unrotated tile.
            if (sizeSimpleRotatedRect > sizeSimpleRect)
            {
                simpleRect = new RectangleD(simpleRotatedRect.X, simpleRotatedRect.Y, simpleRotatedRect.Height, simpleRotatedRect.Width);
            }

            List<RectangleD> listLocationRectangles = new List<RectangleD>();

            double newX = simpleRect.X;
            double newY = simpleRect.Y;

            for (int index = 0; index < countRect; index++)
            {
                RectangleD newRect = new RectangleD(newX, newY, simpleRect.Width, simpleRect.Height);
                listLocationRectangles.Add(newRect);

                // Floor lets a fractional overshoot still count as fitting on the row; otherwise
                // the walk wraps to the left edge, just below the current tile.
                if (Math.Floor(newRect.Right + newRect.Width) <= rect.Right)
                {
                    newX = newRect.Right;
                }
                else
                {
                    newY = newRect.Bottom;
                    newX = rect.X;
                }
            }

            // The same list instance is also stored under the key of its bounding box, so callers
            // share one list for both keys.
            hashLocations.Add(elementKey, listLocationRectangles);

            var sumRect = GetSumRectangle(listLocationRectangles);
            StiElementLocationKey sumRectKey = new StiElementLocationKey(sumRect, countRect);
            if (!hashLocations.Contains(sumRectKey))
            {
                hashLocations.Add(sumRectKey, listLocationRectangles);
            }

            return listLocationRectangles;
        }

        private static RectangleD GetMinRectangle(RectangleD rect, int count)
        {
            // The target is the area each tile would get with no waste. The longer side is halved
            // until the area reaches the target or drops below it: for 400 by 200 and 3 tiles
            // (target about 26667) the tile goes to 200 by 200, then 200 by 100.
            double minSquare = rect.Width * rect.Height / count;
            var minRect = rect;

            while ((minRect.Width * minRect.Height) > minSquare && !minRect.Equals(RectangleD.Empty))
            {
                if (minRect.Width > minRect.Height)
                {
                    minRect = new RectangleD(minRect.X, minRect.Y, minRect.Width / 2, minRect.Height);
                }
                else
                {
                    minRect = new RectangleD(minRect.X, minRect.Y, minRect.Width, minRect.Height / 2);
                }
            }

            return minRect;
        }

        /// <summary>
        /// Replays the layout walk to count the tiles in the first row (column) and the rows used
        /// (row); it takes countRect-1 steps because each step places the next tile. For the 400 by
        /// 200, three-tile case both come out as 2.
        /// </summary>
        private static void PrepareColumnRow(out int column, out int row, RectangleD rect, RectangleD singleRect, int countRect)
        {
            column = 1;
            row = 1;
            double newX = singleRect.X;
            double newY = singleRect.Y;
            for (int index = 0; index < countRect - 1; index++)
            {
                RectangleD newrect = new RectangleD(newX, newY, singleRect.Width, singleRect.Height);
                if (newrect.Right + newrect.Width <= rect.Right)
                {
                    if (row == 1)
                    {
                        column = column + 1;
                    }
                    newX = newrect.Right;
                }
                else
                {
                    row = row + 1;
                    newY = newrect.Bottom;
                    newX = rect.X;
                }
            }
        }

        /// <summary>
        /// Replays the same walk and returns the box from the top-left of rect to the farthest tile
        /// edge, never smaller than one tile; GetSimpleRect compares it with rect to find unused
        /// width and height.
        /// </summary>
        private static RectangleD GetUsingRect(RectangleD rect, RectangleD singleRect, int countRect)
        {
            RectangleD usingRect = singleRect;

            double newX = singleRect.X;
            double newY = singleRect.Y;
            double width = singleRect.Width;
            double height = singleRect.Height;

            for (int index = 0; index < countRect; index++)
            {
                RectangleD newrect = new RectangleD(newX, newY, singleRect.Width, singleRect.Height);

                if (width < newrect.Right - rect.X)
                {
                    width = newrect.Right - rect.X;
                }
                if (height < newrect.Bottom - rect.Y)
                {
                    height = newrect.Bottom - rect.Y;
                }

                usingRect = new RectangleD(rect.X, rect.Y, width, height);

                if (newrect.Right + newrect.Width <= rect.Right)
                {
                    newX = newrect.Right;
                }
                else
                {
                    newY = newrect.Bottom;
                    newX = rect.X;
                }
            }

            return usingRect;
        }

        private static RectangleD CheckMinRect(RectangleD rect, IStiElement element)
        {
            // The minimum tile is 80 by 20, scaled by the element factor times the global factor;
            // if that minimum is larger than rect allows, tiles extend past rect, because later
            // steps only add space.
            var factor = StiElementScale.Factor(element)* StiScale.Factor;
            if (rect.Width < 80 * factor)
            {
                rect.Width = 80 * factor;
            }
            if (rect.Height < 20 * factor)
            {
                rect.Height = 20 * factor;
            }
            return rect;
        }

        private static RectangleD GetSimpleRect(RectangleD rect, int countRect, IStiElement element)
        {
            RectangleD singleRect = GetMinRectangle(rect, countRect);
            singleRect = CheckMinRect(singleRect, element);

            int column;
            int row;
            PrepareColumnRow(out column, out row, rect, singleRect, countRect);

            // Leftover width is shared evenly over the first-row columns and leftover height over
            // the rows, and the tile is moved to the origin of rect; in the 400 by 200, three-tile
            // case nothing is left over.
            RectangleD usingRect = GetUsingRect(rect, singleRect, countRect);
            if (usingRect.Width < rect.Width)
            {
                singleRect = new RectangleD(rect.X, rect.Y, singleRect.Width + ((rect.Width - usingRect.Width) / column), singleRect.Height);
            }
            if (usingRect.Height < rect.Height)
            {
                singleRect = new RectangleD(rect.X, rect.Y, singleRect.Width, singleRect.Height + ((rect.Height - usingRect.Height) / row));
            }

            return singleRect;
        }
        #endregion

        #region Fields

        /// <summary>
        /// Static cache from StiElementLocationKey to tile lists; entries are only added, and
        /// Hashtable matches the struct keys by their field values.
        /// </summary>
        private static Hashtable hashLocations = new Hashtable();
        #endregion
    }

    #endregion
}
