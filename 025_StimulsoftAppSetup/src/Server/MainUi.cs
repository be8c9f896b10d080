/*
 * Twelve settable flags for main UI items, all true by default. The first six each name an item,
 * and the last six repeat the same items with a ForUsers suffix. The two sets are stored
 * separately.
 */
using System.ComponentModel;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        public partial class MainUi
        {
            [DefaultValue(true)]
            public static bool ShowMore { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowVersions { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowUsing { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowAccessKey { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowUpload { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowDownload { get; set; } = true;

            /// <summary>
            /// These are not tied to their twins above: setting ShowMore to false leaves
            /// ShowMoreForUsers true unless it is set as well.
            /// </summary>
            [DefaultValue(true)]
            public static bool ShowMoreForUsers { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowVersionsForUsers { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowUsingForUsers { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowAccessKeyForUsers { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowUploadForUsers { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowDownloadForUsers { get; set; } = true;
        }
    }
}
