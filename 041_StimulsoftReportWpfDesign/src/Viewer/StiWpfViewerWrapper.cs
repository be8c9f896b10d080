/*
 * Hosts a WPF viewer control as the content of a user control that is hidden from the property
 * browser and the designer toolbox, and passes calls through to it. Report is read and written on
 * the viewer directly, and PreviewSettings translates the viewer's flag set into preview-setting
 * flags. The style, config, localization and toolbar methods find the viewer's public method by
 * name through reflection and invoke it. The viewer is created in the constructor and is not
 * replaced afterwards.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report.WpfDesign.Viewer
{
    [BrowsableAttribute(false)]
    [DesignTimeVisible(false)]
    public class StiWpfViewerWrapper : UserControl
    {
        #region Fields
        private StiWpfViewerControl viewer;
        #endregion

        /// <summary>
        /// The wrapped control, set once in the constructor.
        /// </summary>
        public StiWpfViewerControl Viewer
        {
            get
            {
                return viewer;
            }
        }

        /// <summary>
        /// Forwards to the viewer, so reading it returns whatever report the viewer currently
        /// holds.
        /// </summary>
        public StiReport Report
        {
            get
            {
                return this.viewer.Report;
            }
            set
            {
                this.viewer.Report = value;
            }
        }

        public StiPreviewSettings PreviewSettings
        {
            get
            {
                // Computed anew on each read from the viewer's current settings; there is no
                // setter, so changing the returned value does not affect the viewer.
                return ToPreviewSettings(this.viewer.Settings);
            }
        }

        // The viewer's settings named as the report's preview settings.
        private static StiPreviewSettings ToPreviewSettings(Stimulsoft.Report.Viewer.StiViewerSettings settings)
        {
            // Each pair maps one viewer flag to the matching preview flag; viewer flags that are
            // not listed are dropped.
            var pairs = new[]
            {
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowPrintButton, StiPreviewSettings.Print),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowOpenButton, StiPreviewSettings.Open),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowSaveButton, StiPreviewSettings.Save),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowSendEMailButton, StiPreviewSettings.SendEMail),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowPageControlPanel, StiPreviewSettings.PageControl),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowFindButton, StiPreviewSettings.Find),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowPageViewModeButtons, StiPreviewSettings.PageViewMode),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowZoomControlPanel, StiPreviewSettings.Zoom),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowBookmarksButton, StiPreviewSettings.Bookmarks),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowParametersButton, StiPreviewSettings.Parameters),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowThumbsButton, StiPreviewSettings.Thumbs),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowToolbar, StiPreviewSettings.Toolbar),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowStatusBar, StiPreviewSettings.StatusBar),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowVertScrollBar, StiPreviewSettings.VertScrollBar),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowHorScrollBar, StiPreviewSettings.HorScrollBar),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowPageNewButton, StiPreviewSettings.PageNew),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowPageDeleteButton, StiPreviewSettings.PageDelete),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowPageDesignButton, StiPreviewSettings.PageDesign),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowPageSizeButton, StiPreviewSettings.PageSize),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowContextMenu, StiPreviewSettings.ContextMenu),
                (Stimulsoft.Report.Viewer.StiViewerSettings.ShowResourcesButton, StiPreviewSettings.Resources)
            };
            // Starts empty, so a viewer with none of the listed flags yields 0. For example,
            // ShowToolbar plus ShowStatusBar becomes Toolbar plus StatusBar.
            StiPreviewSettings result = 0;
            foreach (var (from, to) in pairs)
                if ((settings & from) != 0) result |= to;
            return result;
        }

        public void ApplyStyle(StiGuiStyle value)
        {
            // GetMethod with only a name finds public methods, and the style is passed as the
            // single argument.
            var method = viewer.GetType().GetMethod("ApplyStyle");
            method.Invoke(viewer, new object[] { value });
        }

        public void SaveConfig()
        {
            var method = viewer.GetType().GetMethod("SaveConfig");
            method.Invoke(viewer, new object[] { });
        }

        public void LoadConfig()
        {
            var method = viewer.GetType().GetMethod("LoadConfig");
            method.Invoke(viewer, new object[] { });
        }

        public void Localize()
        {
            var method = viewer.GetType().GetMethod("Localize");
            method.Invoke(viewer, new object[] { });
        }

        internal void InitializeToolBarOptions()
        {
            // Unlike the other forwarding methods, this does nothing when the viewer is null or
            // the method is not found.
            var method = viewer?.GetType().GetMethod("InitializeToolBarOptions");
            method?.Invoke(this.Viewer, null);
        }

        /// <summary>
        /// Builds the viewer without a report.
        /// </summary>
        public StiWpfViewerWrapper() : this(null)
        {

        }

        public StiWpfViewerWrapper(StiReport report)
        {
            this.viewer = new StiWpfViewerControl(report);
            // The zero margin lets the viewer fill the wrapper.
            this.viewer.Margin = new Thickness(0);
            this.Content = this.viewer;
        }
    }
}
