using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// Turns SVG path data into a GDI+ path: the commands M, L, H, V, C and Z, absolute (upper case) or relative
    /// (lower case); a move after M draws lines.
    /// </summary>
    public static class StiMapSvgPathParser
    {
        private static readonly Regex tokens = new Regex(@"[MmLlHhVvCcZz]|-?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?", RegexOptions.Compiled);

        public static GraphicsPath Parse(string data)
        {
            var path = new GraphicsPath();
            if (string.IsNullOrEmpty(data)) return path;

            var list = new List<string>();
            foreach (Match match in tokens.Matches(data)) list.Add(match.Value);

            var current = PointF.Empty;
            var start = PointF.Empty;
            var command = 'M';
            var index = 0;
            float Next() => float.Parse(list[index++], CultureInfo.InvariantCulture);

            while (index < list.Count)
            {
                if (char.IsLetter(list[index][0])) command = list[index++][0];
                var relative = char.IsLower(command);
                var origin = relative ? current : PointF.Empty;

                switch (char.ToUpper(command))
                {
                    case 'M':
                        path.StartFigure();
                        current = new PointF(origin.X + Next(), origin.Y + Next());
                        start = current;
                        command = relative ? 'l' : 'L';
                        break;

                    case 'L':
                        var point = new PointF(origin.X + Next(), origin.Y + Next());
                        path.AddLine(current, point);
                        current = point;
                        break;

                    case 'H':
                        var h = new PointF((relative ? current.X : 0) + Next(), current.Y);
                        path.AddLine(current, h);
                        current = h;
                        break;

                    case 'V':
                        var v = new PointF(current.X, (relative ? current.Y : 0) + Next());
                        path.AddLine(current, v);
                        current = v;
                        break;

                    case 'C':
                        var c1 = new PointF(origin.X + Next(), origin.Y + Next());
                        var c2 = new PointF(origin.X + Next(), origin.Y + Next());
                        var end = new PointF(origin.X + Next(), origin.Y + Next());
                        path.AddBezier(current, c1, c2, end);
                        current = end;
                        break;

                    case 'Z':
                        path.CloseFigure();
                        current = start;
                        if (index < list.Count && !char.IsLetter(list[index][0]))
                            throw new FormatException("A number follows the Z of a map's path data.");
                        break;

                    default:
                        throw new FormatException($"The command '{command}' of a map's path data is not supported.");
                }
            }
            return path;
        }
    }
}
