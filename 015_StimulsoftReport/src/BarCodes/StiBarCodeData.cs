namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// The encoded bar code that a bar code type draws: the modules of a linear code (with the vertical extent
    /// of each bar of a postal code), or the matrix of modules of a two-dimensional code, and the label text.
    /// </summary>
    internal class StiBarCodeData
    {
        /// <summary>
        /// The modules of a linear code from left to right; true is a dark module.
        /// </summary>
        public bool[] Bars;

        /// <summary>
        /// For postal codes: the top and the bottom of each bar, as fractions of the height of the bars.
        /// </summary>
        public float[] BarTops;

        public float[] BarBottoms;

        /// <summary>
        /// The modules of a two-dimensional code, [row, column]; true is a dark module.
        /// </summary>
        public bool[,] Matrix;

        /// <summary>
        /// The height of a module of the matrix in its widths (0: the modules fill the rectangle).
        /// </summary>
        public float ModuleRatio = 1;

        /// <summary>
        /// The text shown under a linear code.
        /// </summary>
        public string Text;

        /// <summary>
        /// The modules of the quiet zone at each side, drawn when the bar code shows its quiet zones.
        /// </summary>
        public int QuietZone;

        public StiBarCodeData(bool[] bars, string text, int quietZone = 10)
        {
            this.Bars = bars;
            this.Text = text;
            this.QuietZone = quietZone;
        }

        public StiBarCodeData(bool[,] matrix, int quietZone, float moduleRatio = 1)
        {
            this.Matrix = matrix;
            this.QuietZone = quietZone;
            this.ModuleRatio = moduleRatio;
        }
    }
}
