namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static partial class Viewer
        {
            /// <summary>
            /// The options of the maps in the viewers.
            /// </summary>
            public static class Map
            {
                /// <summary>
                /// Gets or sets whether the region maps of the dashboards viewer show their zoom buttons.
                /// </summary>
                public static bool ShowZoomPanel { get; set; } = true;
            }
        }
    }
}
