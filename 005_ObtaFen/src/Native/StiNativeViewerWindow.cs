/*
 * Opens a ribbon-style window that previews a report. The constructor sets the icon, sizes the
 * ribbon border for viewer mode and builds a localized title. It then adds one empty ribbon tab
 * and hands that tab, the tab control, the designer and the report to a StiNativeViewerControl,
 * which becomes the border's content. Pressing Escape closes the window.
 */
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.Native
{
    public partial class StiNativeViewerWindow : StiRibbonWindowV2
    {
		#region Fields
		private StiNativeViewerControl viewer;
        private StiRibbonTabItem tabPreview;
        #endregion

        #region Constructor
        public StiNativeViewerWindow(StiDesignerControl designer, StiReport report)
        {
            InitializeComponent();
            this.Icon = ObtaFen.Helpers.StiDesignerIconHelper.Get();

            this.ribbonWindowBorder.TabControlSize = StiRibbonAppWindowBorder.RibbonWindowBorder2016Size.Viewer;
            this.ribbonWindowBorder.SetOwnerWindow(this);

            // An empty alias gives just the localized viewer title; otherwise the alias and a
            // hyphen go in front, so alias Sales gives Sales- followed by the title. Ampersands
            // become underscores in both cases.
            if (report.ReportAlias.Length == 0)
                this.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "title").Replace("&", "_"));
            else
                this.Title = StiHint.CreateHint(report.ReportAlias + "-" + StiLocalization.Get("FormViewer", "title").Replace("&", "_"));

            this.ribbonWindowBorder.Title = this.Title;

            this.tabPreview = new StiRibbonTabItem { Margin = new Thickness(0) };
            this.ribbonTabControl.Items.Add(this.tabPreview);

            this.viewer = new StiNativeViewerControl(designer, this.ribbonTabControl, this.tabPreview, report);
            this.ribbonWindowBorder.Content = viewer;
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Handled is set so this Escape press is not processed further by other handlers.
                e.Handled = true;
                this.Close();
            }
        }
        #endregion
    }
}
