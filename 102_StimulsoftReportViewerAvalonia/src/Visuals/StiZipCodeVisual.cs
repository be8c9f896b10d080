/*
 * Renders a zip-code component as Avalonia path shapes inside this visual. The constructor sizes
 * the visual and then draws the background, the code and the border. DrawZipCode turns the code
 * into a digit string. For each digit, a DrawIndex method emits nine segments (three horizontal,
 * four vertical, two diagonal) into either a solid or a dashed path string, and the segment
 * helpers append move/line commands to those shared builders. The finished strings are parsed into
 * up to three Path children: dashed strokes, solid strokes, and optional filled marks above each
 * cell.
 */
using System.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Path = Avalonia.Controls.Shapes.Path;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    /// <summary>
    /// Visual for one StiZipCode; it takes no part in hit testing.
    /// </summary>
    internal sealed class StiZipCodeVisual : StiComponentVisual
    {
        #region Fields
        /// <summary>
        /// Kept with its concrete type so the drawing methods can read Size, UpperMarks, CodeValue,
        /// Code and ForeColor.
        /// </summary>
        private StiZipCode comp;
        #endregion
        
        #region Methods
        /// <summary>
        /// Builds all path data in one pass over the digits, then adds the dashed path, the solid
        /// path and, when upper marks are on, the filled mark path as children.
        /// </summary>
        private void DrawZipCode()
        {
            // Segments whose coordinates land outside the visual are cut off at its edges.
            ClipToBounds = true;

            // A non-null CodeValue is used exactly as given. Otherwise Code.Value is reduced to
            // its digits, e.g. "12-345 6" becomes "123456". Non-digit characters left in CodeValue
            // match no case below and draw no segments.
            string codeValue;
            if (comp.CodeValue is not null)
            {
                codeValue = comp.CodeValue;
            }
            else
            {
                var sb = new StringBuilder(comp.Code.Value);
                for (int index = 0; index < sb.Length; index++)
                {
                    // Non-digits become spaces so the single Replace below strips them together
                    // with any spaces already in the text.
                    if (!char.IsDigit(sb[index])) sb[index] = ' ';
                }
                sb.Replace(" ", "");
                codeValue = sb.ToString();
            }

            // Stays null unless upper marks are requested and the old paint mode is off. Null is
            // what later skips both appending marks and creating the third Path.
            StringBuilder builderControl = null;
            if (comp.UpperMarks && !StiOptions.Engine.UseOldZipCodePaintMode) 
                builderControl = new StringBuilder();

            StringBuilder builderSolid = new StringBuilder();
            StringBuilder builderDash = new StringBuilder();

            // AppendFormat writes coordinates using the thread culture. Forcing en-US keeps '.' as
            // the decimal separator, so 12.5 is not written as "12,5", which path syntax would
            // read as two numbers. The previous culture is put back after the loop.
            var lastCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);

            for (int index = 0; index < codeValue.Length; index++)
            {
                // CalculateRect receives the component area placed at the origin, the digit count
                // and this digit's position. It returns this digit's cell and, through the out
                // parameter, the rectangle for its upper mark.
                RectangleD drawRectF = comp.CalculateRect(new RectangleD(0, 0, rectComp.Width, rectComp.Height), codeValue.Length, index, out RectangleD upperMarkRect);
                var drawRect = drawRectF.ToRect();

                // Once a cell starts beyond the visual's width, it and every later cell are
                // skipped, including their upper marks. A cell that only partly overflows is still
                // drawn and then clipped.
                if (drawRectF.X > Width) break;

                // Each digit maps to one fixed pattern of solid and dashed segments; any other
                // character adds nothing to either builder.
                switch (codeValue[index]) 
                {
                    case '1':
                        DrawIndex1(drawRect, ref builderSolid, ref builderDash);
                        break;

                    case '2':
                        DrawIndex2(drawRect, ref builderSolid, ref builderDash);
                        break;

                    case '3':
                        DrawIndex3(drawRect, ref builderSolid, ref builderDash);
                        break;

                    case '4':
                        DrawIndex4(drawRect, ref builderSolid, ref builderDash);
                        break;

                    case '5':
                        DrawIndex5(drawRect, ref builderSolid, ref builderDash);
                        break;

                    case '6':
                        DrawIndex6(drawRect, ref builderSolid, ref builderDash);
                        break;

                    case '7':
                        DrawIndex7(drawRect, ref builderSolid, ref builderDash);
                        break;

                    case '8':
                        DrawIndex8(drawRect, ref builderSolid, ref builderDash);
                        break;

                    case '9':
                        DrawIndex9(drawRect, ref builderSolid, ref builderDash);
                        break;

                    case '0':
                        DrawIndex0(drawRect, ref builderSolid, ref builderDash);
                        break;
                }

                // Appends a closed rectangle with relative commands: from the top-left corner,
                // across by the width, down by the height, back by the width, then close. This
                // runs even for characters that drew no digit.
                if (builderControl != null)
                {
                    builderControl.AppendFormat("M{0},{1} h{2} v{3} h-{2}Z", upperMarkRect.X, upperMarkRect.Y, upperMarkRect.Width, upperMarkRect.Height);
                }
            }

            // Restores the culture captured before the loop, so the en-US setting only covers
            // writing the path strings.
            System.Threading.Thread.CurrentThread.CurrentCulture = lastCulture;

            // Dashed segments use a stroke of 1/Factor with dash and gap lengths equal to Factor,
            // independent of comp.Size.
            var drawingGeometryDash = new Path
            {
                Width = Width,
                Height = Height,
                Data = global::Avalonia.Media.Geometry.Parse(builderDash.ToString()),
                Stroke = comp.ForeColor.ToBrush(),
                StrokeThickness =  1d / StiAvaloniaScale.Factor,
                StrokeDashArray = new global::Avalonia.Collections.AvaloniaList<double> { StiAvaloniaScale.Factor, StiAvaloniaScale.Factor }
            };

            // Solid segments are stroked at twice comp.Size, e.g. Size 1.5 gives a 3-unit line
            // centred on each segment.
            var drawingGeometrySolid = new Path
            {
                Width = Width,
                Height = Height,
                Data = global::Avalonia.Media.Geometry.Parse(builderSolid.ToString()),
                Stroke = comp.ForeColor.ToBrush(),
                StrokeThickness = comp.Size * 2
            };

            // Added after the dashed path, the solid path is drawn on top of it where strokes meet
            // at segment ends.
            Children.Add(drawingGeometryDash);
            Children.Add(drawingGeometrySolid);

            if (builderControl != null)
            {
                // Upper marks are filled rather than stroked, in the same foreground colour as the
                // segments.
                var drawingGeometry = new Path
                {
                    Width = Width,
                    Height = Height,
                    Fill = comp.ForeColor.ToBrush(),
                    Data = global::Avalonia.Media.Geometry.Parse(builderControl.ToString())
                };

                Children.Add(drawingGeometry);
            }
        }

        /// <summary>
        /// Each DrawIndex method calls all nine segment helpers exactly once, pairing isSolid true
        /// with the solid builder and false with the dash builder. Digit 1 has solid upper-right
        /// and lower-right verticals plus the upward diagonal; the other six segments are dashed.
        /// </summary>
        private void DrawIndex1(global::Avalonia.Rect drawRect, ref StringBuilder builderSolid, ref StringBuilder builderDash)
        {
            DrawHorizLineUp(drawRect, false, ref builderDash);
            DrawHorizLineCenter(drawRect, false, ref builderDash);
            DrawHorizLineDown(drawRect, false, ref builderDash);

            DrawVerticalLineUpLeft(drawRect, false, ref builderDash);
            DrawVerticalLineDownLeft(drawRect, false, ref builderDash);

            DrawVerticalLineUpRight(drawRect, true, ref builderSolid);
            DrawVerticalLineDownRight(drawRect, true, ref builderSolid);

            DrawDioganalLineUp(drawRect, true, ref builderSolid);
            DrawDioganalLineDown(drawRect, false, ref builderDash);
        }
        
        /// <summary>
        /// Digit 2: solid top and bottom lines, upper-right vertical and downward diagonal; the
        /// rest dashed.
        /// </summary>
        private void DrawIndex2(global::Avalonia.Rect drawRect, ref StringBuilder builderSolid, ref StringBuilder builderDash)
        {
            DrawHorizLineUp(drawRect, true, ref builderSolid);
            DrawHorizLineCenter(drawRect, false, ref builderDash);
            DrawHorizLineDown(drawRect, true, ref builderSolid);

            DrawVerticalLineUpLeft(drawRect, false, ref builderDash);
            DrawVerticalLineDownLeft(drawRect, false, ref builderDash);

            DrawVerticalLineUpRight(drawRect, true, ref builderSolid);
            DrawVerticalLineDownRight(drawRect, false, ref builderDash);

            DrawDioganalLineUp(drawRect, false, ref builderDash);
            DrawDioganalLineDown(drawRect, true, ref builderSolid);
        }

        /// <summary>
        /// Digit 3: solid top and centre lines and both diagonals; all four verticals and the
        /// bottom line dashed.
        /// </summary>
        private void DrawIndex3(global::Avalonia.Rect drawRect, ref StringBuilder builderSolid, ref StringBuilder builderDash)
        {
            DrawHorizLineUp(drawRect, true, ref builderSolid);
            DrawHorizLineCenter(drawRect, true, ref builderSolid);
            DrawHorizLineDown(drawRect, false, ref builderDash);

            DrawVerticalLineUpLeft(drawRect, false, ref builderDash);
            DrawVerticalLineDownLeft(drawRect, false, ref builderDash);

            DrawVerticalLineUpRight(drawRect, false, ref builderDash);
            DrawVerticalLineDownRight(drawRect, false, ref builderDash);

            DrawDioganalLineUp(drawRect, true, ref builderSolid);
            DrawDioganalLineDown(drawRect, true, ref builderSolid);
        }

        /// <summary>
        /// Digit 4: solid centre line, upper-left vertical and both right verticals; the rest
        /// dashed.
        /// </summary>
        private void DrawIndex4(global::Avalonia.Rect drawRect, ref StringBuilder builderSolid, ref StringBuilder builderDash)
        {
            DrawHorizLineUp(drawRect, false, ref builderDash);
            DrawHorizLineCenter(drawRect, true, ref builderSolid);
            DrawHorizLineDown(drawRect, false, ref builderDash);

            DrawVerticalLineUpLeft(drawRect, true, ref builderSolid);
            DrawVerticalLineDownLeft(drawRect, false, ref builderDash);

            DrawVerticalLineUpRight(drawRect, true, ref builderSolid);
            DrawVerticalLineDownRight(drawRect, true, ref builderSolid);

            DrawDioganalLineUp(drawRect, false, ref builderDash);
            DrawDioganalLineDown(drawRect, false, ref builderDash);
        }

        /// <summary>
        /// Digit 5: solid on all three horizontals plus the upper-left and lower-right verticals;
        /// the rest dashed.
        /// </summary>
        private void DrawIndex5(global::Avalonia.Rect drawRect, ref StringBuilder builderSolid, ref StringBuilder builderDash)
        {
            DrawHorizLineUp(drawRect, true, ref builderSolid);
            DrawHorizLineCenter(drawRect, true, ref builderSolid);
            DrawHorizLineDown(drawRect, true, ref builderSolid);

            DrawVerticalLineUpLeft(drawRect, true, ref builderSolid);
            DrawVerticalLineDownLeft(drawRect, false, ref builderDash);

            DrawVerticalLineUpRight(drawRect, false, ref builderDash);
            DrawVerticalLineDownRight(drawRect, true, ref builderSolid);

            DrawDioganalLineUp(drawRect, false, ref builderDash);
            DrawDioganalLineDown(drawRect, false, ref builderDash);
        }

        /// <summary>
        /// Digit 6: solid centre and bottom lines, both lower verticals and the upward diagonal;
        /// the rest dashed.
        /// </summary>
        private void DrawIndex6(global::Avalonia.Rect drawRect, ref StringBuilder builderSolid, ref StringBuilder builderDash)
        {
            DrawHorizLineUp(drawRect, false, ref builderDash);
            DrawHorizLineCenter(drawRect, true, ref builderSolid);
            DrawHorizLineDown(drawRect, true, ref builderSolid);

            DrawVerticalLineUpLeft(drawRect, false, ref builderDash);
            DrawVerticalLineDownLeft(drawRect, true, ref builderSolid);

            DrawVerticalLineUpRight(drawRect, false, ref builderDash);
            DrawVerticalLineDownRight(drawRect, true, ref builderSolid);

            DrawDioganalLineUp(drawRect, true, ref builderSolid);
            DrawDioganalLineDown(drawRect, false, ref builderDash);
        }

        /// <summary>
        /// Digit 7: solid top line, lower-left vertical and upward diagonal; the rest dashed.
        /// </summary>
        private void DrawIndex7(global::Avalonia.Rect drawRect, ref StringBuilder builderSolid, ref StringBuilder builderDash)
        {
            DrawHorizLineUp(drawRect, true, ref builderSolid);
            DrawHorizLineCenter(drawRect, false, ref builderDash);
            DrawHorizLineDown(drawRect, false, ref builderDash);

            DrawVerticalLineUpLeft(drawRect, false, ref builderDash);
            DrawVerticalLineDownLeft(drawRect, true, ref builderSolid);

            DrawVerticalLineUpRight(drawRect, false, ref builderDash);
            DrawVerticalLineDownRight(drawRect, false, ref builderDash);

            DrawDioganalLineUp(drawRect, true, ref builderSolid);
            DrawDioganalLineDown(drawRect, false, ref builderDash);
        }

        /// <summary>
        /// Digit 8: solid on all horizontals and verticals, with only the two diagonals dashed.
        /// </summary>
        private void DrawIndex8(global::Avalonia.Rect drawRect, ref StringBuilder builderSolid, ref StringBuilder builderDash)
        {
            DrawHorizLineUp(drawRect, true, ref builderSolid);
            DrawHorizLineCenter(drawRect, true, ref builderSolid);
            DrawHorizLineDown(drawRect, true, ref builderSolid);

            DrawVerticalLineUpLeft(drawRect, true, ref builderSolid);
            DrawVerticalLineDownLeft(drawRect, true, ref builderSolid);

            DrawVerticalLineUpRight(drawRect, true, ref builderSolid);
            DrawVerticalLineDownRight(drawRect, true, ref builderSolid);

            DrawDioganalLineUp(drawRect, false, ref builderDash);
            DrawDioganalLineDown(drawRect, false, ref builderDash);
        }

        /// <summary>
        /// Digit 9: solid top and centre lines, both upper verticals and the downward diagonal; the
        /// rest dashed.
        /// </summary>
        private void DrawIndex9(global::Avalonia.Rect drawRect, ref StringBuilder builderSolid, ref StringBuilder builderDash)
        {
            DrawHorizLineUp(drawRect, true, ref builderSolid);
            DrawHorizLineCenter(drawRect, true, ref builderSolid);
            DrawHorizLineDown(drawRect, false, ref builderDash);

            DrawVerticalLineUpLeft(drawRect, true, ref builderSolid);
            DrawVerticalLineDownLeft(drawRect, false, ref builderDash);

            DrawVerticalLineUpRight(drawRect, true, ref builderSolid);
            DrawVerticalLineDownRight(drawRect, false, ref builderDash);

            DrawDioganalLineUp(drawRect, false, ref builderDash);
            DrawDioganalLineDown(drawRect, true, ref builderSolid);
        }

        /// <summary>
        /// Digit 0: solid top and bottom lines and all four verticals; the centre line and both
        /// diagonals dashed.
        /// </summary>
        private void DrawIndex0(global::Avalonia.Rect drawRect, ref StringBuilder builderSolid, ref StringBuilder builderDash)
        {
            DrawHorizLineUp(drawRect, true, ref builderSolid);
            DrawHorizLineCenter(drawRect, false, ref builderDash);
            DrawHorizLineDown(drawRect, true, ref builderSolid);

            DrawVerticalLineUpLeft(drawRect, true, ref builderSolid);
            DrawVerticalLineDownLeft(drawRect, true, ref builderSolid);

            DrawVerticalLineUpRight(drawRect, true, ref builderSolid);
            DrawVerticalLineDownRight(drawRect, true, ref builderSolid);

            DrawDioganalLineUp(drawRect, false, ref builderDash);
            DrawDioganalLineDown(drawRect, false, ref builderDash);
        }

        /// <summary>
        /// Top edge of the cell. In the old paint mode every segment is pulled inward by an offset:
        /// 2×Size when dashed, Size when solid for this and the centre line. In the new mode the
        /// offset is 0 and the line lies exactly on the cell edge. Example: Size 2, old mode, cell
        /// X 10..30 at Y 0, solid: M12,2 L28,2.
        /// </summary>
        private void DrawHorizLineUp(global::Avalonia.Rect drawRect, bool isSolid, ref StringBuilder builder)
        {
            double offSize = comp.Size * 2;
            if (isSolid) offSize = comp.Size;
            if (!StiOptions.Engine.UseOldZipCodePaintMode) offSize = 0;

            double point1X = drawRect.X + offSize;
            double point1Y = drawRect.Y + offSize;
            double point2X = drawRect.Right - offSize;
            double point2Y = drawRect.Y + offSize;

            builder.AppendFormat("M{0},{1} L{2},{3} ", point1X, point1Y, point2X, point2Y);
        }

        /// <summary>
        /// Centre line at half the cell height. The offset only shortens it horizontally and never
        /// moves it vertically.
        /// </summary>
        private void DrawHorizLineCenter(global::Avalonia.Rect drawRect, bool isSolid, ref StringBuilder builder)
        {
            double offSize = comp.Size * 2;
            if (isSolid) offSize = comp.Size;
            if (!StiOptions.Engine.UseOldZipCodePaintMode) offSize = 0;

            double point1X = drawRect.X + offSize;
            double point1Y = drawRect.Y + drawRect.Height / 2;
            double point2X = drawRect.Right - offSize;
            double point2Y = drawRect.Y + drawRect.Height / 2;

            builder.AppendFormat("M{0},{1} L{2},{3} ", point1X, point1Y, point2X, point2Y);
        }

        /// <summary>
        /// Bottom edge; here the solid offset is Size/2. With Size 2 in old mode, a solid line sits
        /// 1 unit above the bottom and a dashed one 4 units above it.
        /// </summary>
        private void DrawHorizLineDown(global::Avalonia.Rect drawRect, bool isSolid, ref StringBuilder builder)
        {
            double offSize = comp.Size * 2;
            if (isSolid) offSize = comp.Size / 2;
            if (!StiOptions.Engine.UseOldZipCodePaintMode) offSize = 0;

            double point1X = drawRect.X + offSize;
            double point1Y = drawRect.Bottom - offSize;
            double point2X = drawRect.Right - offSize;
            double point2Y = drawRect.Bottom - offSize;

            builder.AppendFormat("M{0},{1} L{2},{3} ", point1X, point1Y, point2X, point2Y);
        }

        /// <summary>
        /// Right edge from the inset top down to mid-height, where the lower-right segment begins.
        /// </summary>
        private void DrawVerticalLineUpRight(global::Avalonia.Rect drawRect, bool isSolid, ref StringBuilder builder)
        {
            double offSize = comp.Size * 2;
            if (isSolid) offSize = comp.Size / 2;
            if (!StiOptions.Engine.UseOldZipCodePaintMode) offSize = 0;

            double point1X = drawRect.Right - offSize;
            double point1Y = drawRect.Y + offSize;
            double point2X = drawRect.Right - offSize;
            double point2Y = drawRect.Y + drawRect.Height / 2;

            builder.AppendFormat("M{0},{1} L{2},{3} ", point1X, point1Y, point2X, point2Y);
        }

        /// <summary>
        /// Left-edge counterpart of the upper-right vertical, moved inward by the offset instead of
        /// outward.
        /// </summary>
        private void DrawVerticalLineUpLeft(global::Avalonia.Rect drawRect, bool isSolid, ref StringBuilder builder)
        {
            double offSize = comp.Size * 2;
            if (isSolid) offSize = comp.Size / 2;
            if (!StiOptions.Engine.UseOldZipCodePaintMode) offSize = 0;

            double point1X = drawRect.X + offSize;
            double point1Y = drawRect.Y + offSize;
            double point2X = drawRect.X + offSize;
            double point2Y = drawRect.Y + drawRect.Height / 2;

            builder.AppendFormat("M{0},{1} L{2},{3} ", point1X, point1Y, point2X, point2Y);
        }

        /// <summary>
        /// Right edge from mid-height down to the inset bottom, continuing the upper-right segment.
        /// </summary>
        private void DrawVerticalLineDownRight(global::Avalonia.Rect drawRect, bool isSolid, ref StringBuilder builder)
        {
            double offSize = comp.Size * 2;
            if (isSolid) offSize = comp.Size / 2;
            if (!StiOptions.Engine.UseOldZipCodePaintMode) offSize = 0;

            double point1X = drawRect.Right - offSize;
            double point1Y = drawRect.Y + drawRect.Height / 2;
            double point2X = drawRect.Right - offSize;
            double point2Y = drawRect.Bottom - offSize;

            builder.AppendFormat("M{0},{1} L{2},{3} ", point1X, point1Y, point2X, point2Y);
        }
        /// <summary>
        /// Left-edge counterpart of the lower-right vertical.
        /// </summary>
        private void DrawVerticalLineDownLeft(global::Avalonia.Rect drawRect, bool isSolid, ref StringBuilder builder)
        {
            double offSize = comp.Size * 2;
            if (isSolid) offSize = comp.Size / 2;
            if (!StiOptions.Engine.UseOldZipCodePaintMode) offSize = 0;

            double point1X = drawRect.X + offSize;
            double point1Y = drawRect.Y + drawRect.Height / 2;
            double point2X = drawRect.X + offSize;
            double point2Y = drawRect.Bottom - offSize;

            builder.AppendFormat("M{0},{1} L{2},{3} ", point1X, point1Y, point2X, point2Y);
        }

        /// <summary>
        /// Runs from the top-right corner to the middle of the left edge.
        /// </summary>
        private void DrawDioganalLineUp(global::Avalonia.Rect drawRect, bool isSolid, ref StringBuilder builder)
        {
            double offSize = comp.Size * 2;
            if (isSolid) offSize = comp.Size / 2;
            if (!StiOptions.Engine.UseOldZipCodePaintMode) offSize = 0;

            double point1X = drawRect.Right - offSize;
            double point1Y = drawRect.Y + offSize;
            double point2X = drawRect.X + offSize;
            double point2Y = drawRect.Y + drawRect.Height / 2;

            builder.AppendFormat("M{0},{1} L{2},{3} ", point1X, point1Y, point2X, point2Y);
        }

        /// <summary>
        /// Runs from the middle of the right edge to the bottom-left corner. In the new mode it is
        /// parallel to the upward diagonal, shifted down by half the cell height.
        /// </summary>
        private void DrawDioganalLineDown(global::Avalonia.Rect drawRect, bool isSolid, ref StringBuilder builder)
        {
            double offSize = comp.Size * 2;
            if (isSolid) offSize = comp.Size / 2;
            if (!StiOptions.Engine.UseOldZipCodePaintMode) offSize = 0;

            var point1X = drawRect.Right - offSize;
            var point1Y = drawRect.Y + drawRect.Height / 2;
            var point2X = drawRect.X + offSize;
            var point2Y = drawRect.Bottom - offSize;

            builder.AppendFormat("M{0},{1} L{2},{3} ", point1X, point1Y, point2X, point2Y);
        }
        #endregion

        /// <summary>
        /// Sizes the visual, then draws only when the component rectangle is at least 1 unit wide
        /// and high. Otherwise no background, code or border is added by this constructor.
        /// </summary>
        public StiZipCodeVisual(StiPageVisual pageVisual, StiZipCode comp) : base(pageVisual, comp)
        {
            this.comp = comp;
            InitSize(comp, StiMargins.Empty);
            IsHitTestVisible = false;
            if (rectComp.Width < 1 || rectComp.Height < 1) return;
            
            // Called in this order: background brush, then the zip code, then the border.
            DrawBrush(comp);
            DrawZipCode();
            DrawBorder(comp);
        }
    }
}
