namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static partial class Engine
        {
            /// <summary>
            /// The settings of the cross-tabs.
            /// </summary>
            public static class CrossTab
            {
                /// <summary>
                /// Gets or sets whether the cells of a cross-tab share their fields (a cell that changes its field takes a copy first).
                /// </summary>
                public static bool MemoryOptimization { get; set; }
            }
        }
    }
}
