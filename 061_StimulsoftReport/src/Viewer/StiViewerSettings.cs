using System;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The parts of the WPF viewer that are shown (StiWpfViewerControl.Settings); each Show property
    /// of the viewer is combined with its flag.
    /// </summary>
    [Flags]
    public enum StiViewerSettings
    {
        None = 0,
        ShowPrintButton = 1,
        ShowOpenButton = 2,
        ShowSaveButton = 4,
        ShowSendEMailButton = 8,
        ShowPageNewButton = 16,
        ShowPageDeleteButton = 32,
        ShowPageDesignButton = 64,
        ShowPageSizeButton = 128,
        ShowBookmarksButton = 256,
        ShowParametersButton = 512,
        ShowResourcesButton = 1024,
        ShowThumbsButton = 2048,
        ShowFindButton = 4096,
        ShowSignatureButton = 8192,
        ShowDesignButton = 16384,
        ShowPageControlPanel = 32768,
        ShowPageViewModeButtons = 65536,
        ShowZoomControlPanel = 131072,
        ShowToolbar = 262144,
        ShowStatusBar = 524288,
        ShowContextMenu = 1048576,
        ShowHorScrollBar = 2097152,
        ShowVertScrollBar = 4194304,
        ShowCloseButton = 8388608,
        ShowHelpButton = 16777216,
        All = 33554431
    }
}
