using System;

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static partial class Viewer
        {
            /// <summary>
            /// Gets or sets whether the interactions of charts wait until the chart is shown (the
            /// viewer then does not follow the mouse over charts).
            /// </summary>
            public static bool InteractionChartOnFirstLook { get; set; }

            /// <summary>
            /// Gets or sets whether the viewer shows the hyperlink under the mouse.
            /// </summary>
            public static bool ShowHyperlinkToolTip { get; set; } = true;

            /// <summary>
            /// Gets or sets the colour of the glyph of an editable image in the WPF viewer (drawn opaque under the mouse).
            /// </summary>
            public static System.Drawing.Color EditableImageForeground { get; set; } = System.Drawing.Color.FromArgb(180, System.Drawing.Color.White);

            /// <summary>
            /// Gets or sets the colour behind the glyph of an editable image in the WPF viewer.
            /// </summary>
            public static System.Drawing.Color EditableImageBackground { get; set; } = System.Drawing.Color.FromArgb(100, System.Drawing.Color.Black);

            public static partial class Windows
            {
                /// <summary>
                /// The options of the WPF viewer: the margins around the pages in the view (in pixels) and the
                /// scale of the active page.
                /// </summary>
                /// <summary>
                /// Whether the buttons and panels of the viewer are shown; null leaves it to the viewer's
                /// own settings.
                /// </summary>
                public static bool? ShowEditorTool { get; set; }

                public static bool? ShowThumbsPanel { get; set; }

                public static bool? ShowResourcesButton { get; set; }

                public static bool? ShowParametersButton { get; set; }

                public static bool? ShowBookmarksPanel { get; set; }

                /// <summary>
                /// Gets or sets whether the view scrolls to the editable component that the editor goes to.
                /// </summary>
                public static bool ScrollToEditableComponent { get; set; } = true;

                /// <summary>
                /// The formats that the save and e-mail menus of the viewer offer.
                /// </summary>
                public static class Exports
                {
                    public static bool ShowPdf { get; set; } = true;

                    public static bool ShowData { get; set; } = true;

                    public static bool ShowExcelBiff { get; set; } = true;

                    public static bool ShowHtml5 { get; set; } = true;

                    public static bool ShowImage { get; set; } = true;

                    public static bool ShowPowerPoint { get; set; } = true;

                    public static bool ShowWord { get; set; } = true;

                    public static bool ShowXps { get; set; } = true;

                    public static bool ShowPpt2007 { get; set; } = true;

                    public static bool ShowHtml { get; set; } = true;

                    public static bool ShowMht { get; set; } = true;

                    public static bool ShowText { get; set; } = true;

                    public static bool ShowRtf { get; set; } = true;

                    public static bool ShowWord2007 { get; set; } = true;

                    public static bool ShowOdt { get; set; } = true;

                    public static bool ShowExcel { get; set; } = true;

                    public static bool ShowExcelXml { get; set; } = true;

                    public static bool ShowExcel2007 { get; set; } = true;

                    public static bool ShowOds { get; set; } = true;

                    public static bool ShowCsv { get; set; } = true;

                    public static bool ShowDbf { get; set; } = true;

                    public static bool ShowXml { get; set; } = true;

                    public static bool ShowJson { get; set; } = true;

                    public static bool ShowDif { get; set; } = true;

                    public static bool ShowSylk { get; set; } = true;

                    public static bool ShowBmp { get; set; } = true;

                    public static bool ShowGif { get; set; } = true;

                    public static bool ShowJpeg { get; set; } = true;

                    public static bool ShowPcx { get; set; } = true;

                    public static bool ShowPng { get; set; } = true;

                    public static bool ShowTiff { get; set; } = true;

                    public static bool ShowMetafile { get; set; } = true;

                    public static bool ShowSvg { get; set; } = true;

                    public static bool ShowSvgz { get; set; } = true;
                }

                public static class WPFViewer
                {
                    public static double DistanceFromLeft { get; set; } = 10;

                    public static double DistanceFromRight { get; set; } = 10;

                    public static double DistanceFromTop { get; set; } = 10;

                    public static double DistanceFromBottom { get; set; } = 10;

                    public static double DistanceBetweenPagesHorz { get; set; } = 10;

                    public static double DistanceBetweenPagesVert { get; set; } = 10;

                    /// <summary>
                    /// The scale of the active page against the other pages (1: the same size).
                    /// </summary>
                    public static double ScaleActivePage { get; set; } = 1;
                }
            }
        }

        public static partial class Engine
        {
            public static partial class GlobalEvents
            {
                /// <summary>
                /// Occur when the viewers click, double-click and press the mouse on a component of a
                /// rendered report; the sender is the component.
                /// </summary>
                public static event EventHandler Click;

                public static event EventHandler DoubleClick;

                public static event EventHandler<System.Windows.Forms.MouseEventArgs> MouseClick;

                /// <summary>
                /// Occur when the editor of a viewer starts and ends editing a component, and when the
                /// editor mode of a viewer is turned on (the sender is the report).
                /// </summary>
                public static event EventHandler StartEditingInPreview;

                public static event EventHandler EndEditingInPreview;

                public static event EventHandler EnableEditorMode;

                /// <summary>
                /// Occurs when a viewer has loaded a document; the sender is the viewer.
                /// </summary>
                public static event EventHandler DocumentLoadedInViewer;

                public static void InvokeClick(object sender, EventArgs e)
                {
                    Click?.Invoke(sender, e);
                }

                public static void InvokeDoubleClick(object sender, EventArgs e)
                {
                    DoubleClick?.Invoke(sender, e);
                }

                public static void InvokeMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
                {
                    MouseClick?.Invoke(sender, e);
                }

                public static void InvokeStartEditingInPreview(object sender, EventArgs e)
                {
                    StartEditingInPreview?.Invoke(sender, e);
                }

                public static void InvokeEndEditingInPreview(object sender, EventArgs e)
                {
                    EndEditingInPreview?.Invoke(sender, e);
                }

                public static void InvokeEnableEditorMode(object sender, EventArgs e)
                {
                    EnableEditorMode?.Invoke(sender, e);
                }

                public static void InvokeDocumentLoadedInViewer(object sender)
                {
                    DocumentLoadedInViewer?.Invoke(sender, EventArgs.Empty);
                }

                /// <summary>
                /// Raises PrintingDocumentInViewer with HandledEventArgs; returns true when a handler set
                /// Handled (it printed the report itself, so the viewer does not).
                /// </summary>
                public static bool InvokePrintingDocumentInViewer(object sender)
                {
                    var e = new System.ComponentModel.HandledEventArgs();
                    InvokePrintingDocumentInViewer(sender, e);
                    return e.Handled;
                }
            }
        }
    }
}
