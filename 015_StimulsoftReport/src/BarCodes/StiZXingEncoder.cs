using System.Collections.Generic;
using ZXing;
using ZXing.Common;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Encodes the kinds of bar codes that the ZXing.Net package writes: it gives the modules of a linear code,
    /// or the matrix of a two-dimensional code, one module to a cell.
    /// </summary>
    internal static class StiZXingEncoder
    {
        /// <summary>
        /// Returns the modules of a linear code, without the quiet zones.
        /// </summary>
        public static bool[] EncodeLinear(string code, BarcodeFormat format, Dictionary<EncodeHintType, object> hints = null)
        {
            hints = hints ?? new Dictionary<EncodeHintType, object>();
            hints[EncodeHintType.MARGIN] = 0;

            var matrix = new MultiFormatWriter().encode(code, format, 0, 1, hints);
            var bars = new bool[matrix.Width];
            for (var x = 0; x < matrix.Width; x++)
                bars[x] = matrix[x, 0];
            return bars;
        }

        /// <summary>
        /// Returns the matrix of a two-dimensional code, [row, column], without the quiet zone.
        /// </summary>
        public static bool[,] EncodeMatrix(string code, BarcodeFormat format, Dictionary<EncodeHintType, object> hints = null)
        {
            hints = hints ?? new Dictionary<EncodeHintType, object>();
            hints[EncodeHintType.MARGIN] = 0;
            if (!hints.ContainsKey(EncodeHintType.CHARACTER_SET))
                hints[EncodeHintType.CHARACTER_SET] = "UTF-8";

            return ToArray(new MultiFormatWriter().encode(code, format, 0, 0, hints));
        }

        public static bool[,] ToArray(BitMatrix matrix)
        {
            var cells = new bool[matrix.Height, matrix.Width];
            for (var y = 0; y < matrix.Height; y++)
            {
                for (var x = 0; x < matrix.Width; x++)
                    cells[y, x] = matrix[x, y];
            }
            return cells;
        }
    }
}
