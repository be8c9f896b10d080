namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// The options of the web components (the web viewers and designers and their responses).
        /// </summary>
        public static partial class Web
        {
            /// <summary>
            /// Gets or sets whether the memory is collected after a response of the web components is sent.
            /// </summary>
            public static bool AllowGCCollect { get; set; }

            /// <summary>
            /// Gets or sets whether a response is flushed before it is ended.
            /// </summary>
            public static bool AllowUseResponseFlush { get; set; } = true;

            /// <summary>
            /// Gets or sets whether a response is ended by HttpResponse.End (which aborts the request's thread); otherwise
            /// the rest of its content is suppressed and the request is completed.
            /// </summary>
            public static bool AllowUseResponseEnd { get; set; }

            /// <summary>
            /// Gets or sets whether the headers of a response are cleared before the data is written.
            /// </summary>
            public static bool ClearResponseHeaders { get; set; }
        }
    }
}
