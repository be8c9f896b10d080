using System;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The parts of the viewer that a report shows (StiReport.PreviewSettings); the default value
    /// of the report sets them all.
    /// </summary>
    [Flags]
    public enum StiPreviewSettings
    {
        Print = 1,
        Open = 2,
        Save = 4,
        SendEMail = 8,
        PageControl = 16,
        Editor = 32,
        Find = 64,
        PageViewMode = 128,
        Zoom = 256,
        Bookmarks = 512,
        Parameters = 1024,
        Thumbs = 2048,
        Toolbar = 4096,
        StatusBar = 8192,
        VertScrollBar = 16384,
        /// <summary>
        /// The export menus offer only the formats of the report's export settings.
        /// </summary>
        OnlyExportSettings = 32768,
        HorScrollBar = 65536,
        Close = 131072,
        Export = 262144,
        PageNew = 524288,
        PageDelete = 1048576,
        PageDesign = 2097152,
        PageSize = 4194304,
        ToolSelect = 8388608,
        ToolHand = 16777216,
        ContextMenu = 33554432,

        /// <summary>
        /// The viewer's panel of the report's resources.
        /// </summary>
        Resources = 67108864,

        /// <summary>
        /// The viewer's help button.
        /// </summary>
        Help = 134217728,

        /// <summary>
        /// The viewer's signature tool.
        /// </summary>
        Signature = 0x40000000,

        /// <summary>
        /// The name of OnlyExportSettings in the designer's export settings editor.
        /// </summary>
        HideUnlistedExportsInTheViewer = OnlyExportSettings,

        // The name the dashboard viewer's save menu reads.
        ReportExportSetting = OnlyExportSettings,

        // The older names of the flags that the preview settings form of the designer reads.
        ScrollBarVertical = VertScrollBar,
        ScrollBarHorizontal = HorScrollBar,
        ToolEditor = Editor,
        ToolFind = Find,
        Thumbnails = Thumbs,
        CloseButton = Close,
        ViewMode = PageViewMode,
        VerScrollBar = VertScrollBar,

        /// <summary>
        /// Every flag that a report sets by default (the default value of StiReport.PreviewSettings).
        /// </summary>
        Default = 0x0FFFFFFF,

        // The flags of older reports that the default does not set: the designer still counts a
        // report's default preview settings with or without them as unchanged.
        Navigate = 0x10000000,
        FirstReportGoForward = 0x20000000
    }
}
