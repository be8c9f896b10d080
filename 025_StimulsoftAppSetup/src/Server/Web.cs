/*
 * Default web addresses in writable static fields, with ShareUrl derived from CoreUrl.
 */
namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        /// <summary>
        /// Contains urls to web-pages.
        /// </summary>
        public static partial class Web
        {
            public static string CoreUrl = "http://localhost:40010";

            /// <summary>
            /// Static initializers run in textual order, so CoreUrl is set first; ShareUrl copies
            /// it once, and later changes to CoreUrl do not reach it.
            /// </summary>
            public static string ShareUrl = $"{CoreUrl}";

            public static string HomeUrl = "https://www.reportvendor.example/";

            public static string SupportUrl = "https://www.reportvendor.example/support/";

            public static string LogoUrl = "https://admin.reportvendor.example/logos/logo.png";
        }
    }
}
