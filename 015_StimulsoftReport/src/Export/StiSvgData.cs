using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The place of a component that an SVG writer draws: its rectangle (X, Y, Width, Height) on the
    /// page and the component itself.
    /// </summary>
    public class StiSvgData
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public StiComponent Component { get; set; }
    }
}
