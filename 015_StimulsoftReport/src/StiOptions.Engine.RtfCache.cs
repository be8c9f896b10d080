namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static partial class Engine
        {
            /// <summary>
            /// Options of the cache of rich texts: when it is on, the parts of a broken rich text get new guids, so that
            /// each is cached apart.
            /// </summary>
            public static class RtfCache
            {
                public static bool Enabled { get; set; }
            }
        }
    }
}
