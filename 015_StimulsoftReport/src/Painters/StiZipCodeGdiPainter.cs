using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the zip code: each digit of the code in a cell of its own, as the strokes of the postal index,
    /// then the border.
    /// </summary>
    public class StiZipCodeGdiPainter : StiComponentGdiPainter
    {
        /// <summary>
        /// The strokes of each digit between the points of its cell: 0 top left, 1 top right, 2 middle left,
        /// 3 middle right, 4 bottom left, 5 bottom right.
        /// </summary>
        private static readonly int[][] Strokes =
        {
            new[] { 0, 1, 1, 5, 5, 4, 4, 0 },
            new[] { 2, 1, 1, 5 },
            new[] { 0, 1, 1, 3, 3, 4, 4, 5 },
            new[] { 0, 1, 1, 2, 2, 3, 3, 4 },
            new[] { 0, 2, 2, 3, 1, 5 },
            new[] { 1, 0, 0, 2, 2, 3, 3, 5, 5, 4 },
            new[] { 1, 2, 2, 4, 4, 5, 5, 3, 3, 2 },
            new[] { 0, 1, 1, 2, 2, 4 },
            new[] { 0, 1, 1, 5, 5, 4, 4, 0, 2, 3 },
            new[] { 0, 1, 1, 3, 3, 2, 2, 0, 3, 4 }
        };

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var zipCode = (StiZipCode)component;
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && (zipCode.Border == null || !zipCode.Border.Topmost))
                return;

            if (e.DrawBorderFormatting)
                zipCode.InvokePainting(zipCode, e);

            var rect = zipCode.GetPaintRectangle();
            if (!e.Cancel && rect.Width > 0 && rect.Height > 0 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
            {
                var g = e.Graphics;
                float zoom = zipCode.Page != null ? (float)zipCode.Page.Zoom : 1f;
                if (e.DrawBorderFormatting)
                {
                    StiDrawing.FillRectangle(g, zipCode.Brush, rect);
                    var code = zipCode.GetCode() ?? string.Empty;
                    if (code.Length > 0)
                    {
                        // A digit takes a cell of half its height in width, with a quarter of that between the cells.
                        var cell = (float)Math.Min(rect.Height / 2, rect.Width / (code.Length * 1.25));
                        var height = cell * 2;
                        var y = (float)rect.Y + ((float)rect.Height - height) / 2;
                        var mode = g.SmoothingMode;
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        using (var pen = new Pen(zipCode.ForeColor, Math.Max(1f, zipCode.Size * zoom)) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                        {
                            for (var index = 0; index < code.Length; index++)
                            {
                                var digit = code[index] - '0';
                                if (digit < 0 || digit > 9) continue;

                                var x = (float)rect.X + index * cell * 1.25f + cell * 0.125f;
                                var points = new[]
                                {
                                    new PointF(x, y), new PointF(x + cell, y), new PointF(x, y + height / 2),
                                    new PointF(x + cell, y + height / 2), new PointF(x, y + height), new PointF(x + cell, y + height)
                                };
                                var strokes = Strokes[digit];
                                for (var stroke = 0; stroke < strokes.Length; stroke += 2)
                                    g.DrawLine(pen, points[strokes[stroke]], points[strokes[stroke + 1]]);
                            }
                        }
                        g.SmoothingMode = mode;
                    }
                }
                PaintBorder(zipCode, g, rect.ToRectangleF(), zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
            }

            e.Cancel = false;
            if (e.DrawBorderFormatting)
                zipCode.InvokePainted(zipCode, e);
        }
    }
}
