namespace ObtaFen.Ribbon
{
    /// <summary>
    /// A paper size of the ribbon's page size menu: the printer's paper kind and its width and
    /// height in hundredths of an inch.
    /// </summary>
    public class StiPageSize
    {
        public int RawKind { get; }

        public double PaperWidth { get; }

        public double PaperHeight { get; }

        public StiPageSize(int rawKind, double paperWidth, double paperHeight)
        {
            this.RawKind = rawKind;
            this.PaperWidth = paperWidth;
            this.PaperHeight = paperHeight;
        }
    }
}
