using System.Drawing;

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static partial class Viewer
        {
            /// <summary>
            /// Gets or sets the background color of the icons of the interactions (sorting, drill-down) in the web viewer.
            /// </summary>
            public static Color IconBackgroundColor { get; set; } = Color.White;

            /// <summary>
            /// Gets or sets the color of the icons of the interactions in the web viewer.
            /// </summary>
            public static Color IconForegroundColor { get; set; } = Color.FromArgb(0x44, 0x44, 0x44);
        }

        public static partial class Engine
        {
            /// <summary>
            /// Gets or sets the color of negative numbers of the text formats whose negative values are colored.
            /// </summary>
            public static Color NegativeColor { get; set; } = Color.Red;

            /// <summary>
            /// Gets or sets whether the web viewer keeps the data of the dashboards when it switches their tabs.
            /// </summary>
            public static bool UseDashboardCacheOnTabSwitch { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the filter elements of the dashboards search their items by words, not by the start of the text.
            /// </summary>
            public static bool UseAdvancedTextSearchInFilterElements { get; set; }
        }

        public static partial class Dictionary
        {
            /// <summary>
            /// Gets or sets whether the items of the variables may show several columns in the web viewer's parameters.
            /// </summary>
            public static bool AllowMultiColumnsModeInVariables { get; set; }
        }
    }
}
