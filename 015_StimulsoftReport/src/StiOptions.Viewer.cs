using System;

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// The options of the report viewers.
        /// </summary>
        public static partial class Viewer
        {
            /// <summary>
            /// Gets or sets the mask of the title of the viewer window; {0} stands for the alias of the report.
            /// </summary>
            public static string ViewerTitle { get; set; } = "{0} - Preview";

            /// <summary>
            /// Gets or sets whether the viewer prints asynchronously after the extended print dialog.
            /// </summary>
            public static bool AllowAsyncPrinting { get; set; } = true;

            /// <summary>
            /// Gets or sets whether a file dropped on the viewer is opened.
            /// </summary>
            public static bool AllowUseDragDrop { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the buttons of the viewer take no keyboard shortcuts.
            /// </summary>
            public static bool DisableShortcutInViewer { get; set; }

            /// <summary>
            /// Gets or sets the width of the drop-down lists of the parameters panel; null keeps the width of the input.
            /// </summary>
            public static int? RequestFromUserDropDownWidth { get; set; }

            /// <summary>
            /// Gets or sets whether the viewer is laid out from right to left.
            /// </summary>
            public static bool IsRightToLeft { get; set; }

            /// <summary>
            /// Gets or sets whether the viewer is laid out from right to left (the web viewers' form of IsRightToLeft).
            /// </summary>
            public static StiRightToLeftType RightToLeft
            {
                get => IsRightToLeft ? StiRightToLeftType.Yes : StiRightToLeftType.No;
                set => IsRightToLeft = value == StiRightToLeftType.Yes;
            }

            /// <summary>
            /// Gets or sets whether the viewers may draw the pages by segments.
            /// </summary>
            public static bool AllowDrawSegmentMode { get; set; }

            /// <summary>
            /// Gets or sets whether the Excel export of a dashboard offers to export the data alone.
            /// </summary>
            public static bool ShowExportDataOnly { get; set; } = true;

            /// <summary>
            /// Returns the title of the viewer window for the report alias; without an alias the mask
            /// is taken with the word "Preview".
            /// </summary>
            public static string GetViewerTitleWithMask(string reportAlias)
            {
                if (string.IsNullOrEmpty(reportAlias))
                    return Base.Localization.StiLocalization.Get("FormViewer", "title");

                return string.Format(ViewerTitle, reportAlias);
            }

            /// <summary>
            /// The options of the dot-matrix viewers.
            /// </summary>
            public static class DotMatrix
            {
                /// <summary>
                /// Gets or sets the encodings that the dot-matrix viewers offer; null offers every encoding of the system.
                /// </summary>
                public static System.Text.Encoding[] DefaultEncodings { get; set; }
            }

            /// <summary>
            /// The options of the viewer window.
            /// </summary>
            public static partial class Windows
            {
                /// <summary>
                /// Gets or sets whether the pages are drawn with a shadow and rounded corners.
                /// </summary>
                public static bool UsePageShadowAndRoundedCorners { get; set; } = true;

                /// <summary>
                /// Gets or sets the folder in which the viewers' open and save dialogs of documents
                /// start; when empty, they start in the folder used last.
                /// </summary>
                public static string ReportSaveLoadPath { get; set; } = string.Empty;

                /// <summary>
                /// Gets or sets whether the viewer window is shown in the taskbar (the designer start
                /// sets it when the viewer is the program's only window).
                /// </summary>
                public static bool ShowInTaskbar { get; set; }

                /// <summary>
                /// Gets or sets whether the viewer outlines the page that is selected.
                /// </summary>
                public static bool ShowPageSelection { get; set; } = true;
                /// The state, least size and icon (null: the program's) of the viewer windows.
                /// </summary>
                public static System.Windows.Forms.FormWindowState ViewerWindowState { get; set; } = System.Windows.Forms.FormWindowState.Maximized;

                public static System.Drawing.Size MinimumSize { get; set; } = System.Drawing.Size.Empty;

                public static System.Drawing.Icon ViewerIcon { get; set; }

                /// <summary>
                /// The icon of the WPF dashboard viewer's window (an ImageSource); null keeps the application's.
                /// </summary>
                public static object ViewerWpfIcon { get; set; }

                /// <summary>
                /// Whether the dashboard viewer shows its toolbar and its buttons; null leaves it to the report's
                /// dashboard viewer settings.
                /// </summary>
                public static bool? ShowToolbar { get; set; }

                public static bool? ShowSaveButton { get; set; }

                public static bool? ShowOpenButton { get; set; }

                public static bool? ShowFullScreen { get; set; }

                public static bool? ShowPageDesignButton { get; set; }

                public static bool? ShowRefreshButton { get; set; }

                public static bool? ShowResetAllFiltersButton { get; set; }
            }

            /// <summary>
            /// How the dashboard viewer refreshes: its data only, or its element controls made again (Full).
            /// </summary>
            public static StiViewerRefreshingMode DashboardViewerRefreshing { get; set; } = StiViewerRefreshingMode.DataOnly;

            /// <summary>
            /// Gets or sets whether the viewer opens a document whose report must be compiled.
            /// </summary>
            public static bool AllowOpenDocumentWithCompilation { get; set; }
        }

        /// <summary>
        /// The options of the language of the program.
        /// </summary>
        public static partial class Localization
        {
            /// <summary>
            /// Loads the language that the program starts with.
            /// </summary>
            public static void LoadDefault()
            {
                Base.Localization.StiLocalization.LoadDefaultLocalization();
            }

            /// <summary>
            /// Returns the folder of the language files.
            /// </summary>
            public static string GetDirectory()
            {
                return Base.Localization.StiLocalizationManager.GetDirectoryLocalization();
            }
        }

        /// <summary>
        /// The options of the look of the program.
        /// </summary>
        public static partial class Appearance
        {
            /// <summary>
            /// Gets or sets whether the tooltips of the buttons offer help (F1).
            /// </summary>
            public static bool ShowTooltipsHelp { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the forms show the help button in their title bar.
            /// </summary>
            public static bool ShowFormsHelp { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the labels and check boxes of the forms show an info icon with a hint.
            /// </summary>
            public static bool ShowFormsHints { get; set; } = true;
        }

        public static partial class Engine
        {
            /// <summary>
            /// Gets or sets whether the viewers load documents in a thread beside the window's (the window then waits
            /// on it and keeps answering).
            /// </summary>
            public static bool AllowProgressInThread { get; set; }

            /// <summary>
            /// The events that the program raises for every report.
            /// </summary>
            public static partial class GlobalEvents
            {
                /// <summary>
                /// Occurs before the viewer prints the document; the sender is the report.
                /// </summary>
                public static event EventHandler PrintingDocumentInViewer;

                /// <summary>
                /// Occurs when a viewer control is created; the sender is the control.
                /// </summary>
                public static event EventHandler LoadViewerControl;

                public static void InvokePrintingDocumentInViewer(object sender, EventArgs e)
                {
                    PrintingDocumentInViewer?.Invoke(sender, e);
                }

                public static void InvokeLoadViewerControl(object sender)
                {
                    LoadViewerControl?.Invoke(sender, EventArgs.Empty);
                }

                /// <summary>
                /// Occurs when the parameters panel creates the input of a variable; a handler may change its width.
                /// </summary>
                public static event EventHandler<Events.StiNewRequestFromUserDialogCreatingEventArgs> NewRequestFromUserDialogCreating;

                public static void InvokeNewRequestFromUserDialogCreating(Events.StiNewRequestFromUserDialogCreatingEventArgs e)
                {
                    NewRequestFromUserDialogCreating?.Invoke(null, e);
                }
            }

            /// <summary>
            /// The options of the inputs of the parameters panel.
            /// </summary>
            public static partial class Interaction
            {
                /// <summary>
                /// Gets or sets whether a drop-down list is as wide as its longest item.
                /// </summary>
                public static bool ComboBoxDropDownAutoWidth { get; set; } = true;
            }
        }
    }
}
