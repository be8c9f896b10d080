namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static partial class Viewer
        {
            public static partial class Windows
            {
                /// <summary>
                /// The options of the WPF viewer: the margins around the pages in the view (in pixels) and the
                /// scale of the active page.
                /// </summary>
                public static class WPFViewer
                {
                    public static double DistanceFromLeft { get; set; } = 10;

                    public static double DistanceFromRight { get; set; } = 10;

                    public static double DistanceFromTop { get; set; } = 10;

                    public static double DistanceFromBottom { get; set; } = 10;

                    public static double DistanceBetweenPagesHorz { get; set; } = 10;

                    public static double DistanceBetweenPagesVert { get; set; } = 10;

                    /// <summary>
                    /// The scale of the active page against the other pages (1: the same size).
                    /// </summary>
                    public static double ScaleActivePage { get; set; } = 1;
                }
            }
        }
    }
}
