namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static partial class Engine
        {
            /// <summary>
            /// Options of the cache of rendered pages, which the server sets from its configuration.
            /// </summary>
            public static class ReportCache
            {
                /// <summary>
                /// How many pages are kept in memory for quick access.
                /// </summary>
                public static int AmountOfQuickAccessPages { get; set; } = 50;

                /// <summary>
                /// The number of pages from which a report starts to use the cache.
                /// </summary>
                public static int LimitForStartUsingCache { get; set; } = 2000;

                /// <summary>
                /// After how many processed pages the garbage collector is run.
                /// </summary>
                public static int AmountOfProcessedPagesForStartGCCollect { get; set; } = 100;

                public static bool AllowGCCollect { get; set; } = true;
            }
        }
    }
}
