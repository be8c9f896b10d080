using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.QuickButtons;
using Stimulsoft.Report.SL.Helpers;
using Wf = System.Windows.Forms;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The Silverlight designer control (in no part; written from its callers, with the members they call): the
    /// report it designs, its page tabs (the pages, then the code tab at PageCodeIndex) and panels, its menu, the
    /// undo/redo service, the progress line of its web calls (WebUri names the host page's handler) and the
    /// designer contract the engine's report holds it by.
    /// </summary>
    public class StiSLDesignerControl : UserControl, IStiDesigner
    {
        #region Fields
        private StiReport report;
        private readonly TextBlock progressLabel = new TextBlock { Visibility = Visibility.Collapsed, HorizontalAlignment = HorizontalAlignment.Center };

        internal TabControl tabControlDesigner = new TabControl();
        internal TabControl tabControlPanels = new TabControl();
        internal StiContextMenu contextMenu = new StiContextMenu();
        internal StiToolTipService tooltipService = new StiToolTipService();
        #endregion

        #region Events
        public event EventHandler ZoomChanged;

        public event EventHandler SelectedObjectsChanged;
        #endregion

        #region Properties
        public StiReport Report
        {
            get { return report; }
            set
            {
                if (report == value) return;
                report = value;
                if (report != null)
                {
                    report.IsDesigning = true;
                    report.Designer = this;
                }

                ReportNeverSaved = true;
                UndoRedo?.Clear();
                Refresh();
            }
        }

        public IStiDesignerBase DesignerControl => this;

        public StiDesignerInfo Info => report?.Info;

        /// <summary>
        /// The address of the host page's designer handler (ends with the query that names the command); empty
        /// when the designer runs without a host.
        /// </summary>
        public string WebUri { get; set; }

        /// <summary>
        /// How the preview's viewer takes the rendered pages from the host page's handler.
        /// </summary>
        public StiPageLoadingMode PageLoadingMode { get; set; } = StiPageLoadingMode.AllPages;

        /// <summary>
        /// The preview tab's control (it joins itself to the designer).
        /// </summary>
        public StiSLDesignerPreviewControl DesignerPreviewControl { get; set; }

        public IStiSLDesignerMenu DesignerSLMenu { get; set; }

        public StiMenuEx ButtonLanguage => DesignerSLMenu?.RibbonButtonLanguage;

        /// <summary>
        /// The window that holds the designer, when it is shown in one.
        /// </summary>
        public StiWindow BaseWindow { get; set; }

        public int PageCodeIndex => report?.Pages.Count ?? 0;

        public bool ShowTabHome { get; set; } = true;

        public bool ShowTabPage { get; set; } = true;

        public bool ShowTabLayout { get; set; } = true;

        public bool IsModalMode { get; set; }

        public bool UseAliases { get; set; }

        public Hashtable TextAliasesHash { get; } = new Hashtable();

        public bool ReportNeverSaved { get; set; } = true;

        public string ReportItemKey { get; set; }

        /// <summary>
        /// The Google Docs entry the report was opened from (a later save targets it).
        /// </summary>
        public Stimulsoft.Cloud.GoogleDocs.StiDocumentEntry GoogleDocsEntry { get; set; }

        public string ReportFileName
        {
            get { return report?.ReportFile; }
            set { if (report != null) report.ReportFile = value; }
        }

        public StiComponentsCollection ComponentsOnReport => report?.GetComponents() ?? new StiComponentsCollection();

        public StiComponentsCollection ComponentsOnPage => report?.GetCurrentPage()?.GetComponents() ?? new StiComponentsCollection();

        public StiComponentsCollection SelectedComponentsOnPage => report?.GetCurrentPage()?.GetSelectedComponents() ?? new StiComponentsCollection();

        public StiComponentsCollection SelectedTextComponentsOnPage
        {
            get
            {
                var comps = new StiComponentsCollection();
                foreach (StiComponent comp in SelectedComponentsOnPage)
                    if (comp is StiText) comps.Add(comp);
                return comps;
            }
        }

        private StiSLUndoRedoService undoRedo;
        public StiSLUndoRedoService UndoRedo
        {
            get
            {
                if (undoRedo == null)
                {
                    undoRedo = (StiSLUndoRedoService)StiSLUndoRedoService.GetService().Clone();
                    undoRedo.Init(this);
                }
                return undoRedo;
            }
        }

        bool IStiDesigner.ShowInTaskbar { get; set; }

        Wf.Form IStiDesigner.MdiParent { get; set; }

        bool IStiDesigner.TopLevel { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// True when the designer runs in a host page (its handler's address is known).
        /// </summary>
        public bool IsWeb()
        {
            return !string.IsNullOrEmpty(WebUri);
        }

        /// <summary>
        /// True when the designer has a server to call: the host page or the host's WCF service.
        /// </summary>
        public bool IsWebOrWCF()
        {
            return IsWeb() || StiOptions.Silverlight.WCFService.UseWCFService;
        }

        public void ResetFocus()
        {
            Focus();
        }

        public void StartProgressInformation(string text, Visibility cancelButtonVisibility, bool isIndeterminate)
        {
            SetLabelProgress(text);
            progressLabel.Visibility = Visibility.Visible;
            IsEnabled = false;
        }

        public void SetLabelProgress(string text)
        {
            progressLabel.Text = text;
        }

        public void CloseProgressInformation()
        {
            progressLabel.Visibility = Visibility.Collapsed;
            IsEnabled = true;
        }

        public void Localize()
        {
            DesignerSLMenu?.Localize();
        }

        public void ApplyMainMenuConfiguration()
        {
            DesignerSLMenu?.ApplyMainMenuConfiguration();
        }

        public void InvokeSelectedObjectsChanged()
        {
            SelectedObjectsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SetZoom(double zoom)
        {
            if (report == null) return;
            report.Info.Zoom = zoom;
            ZoomChanged?.Invoke(this, EventArgs.Empty);
        }

        public StiComponentsCollection GetSelected()
        {
            return SelectedComponentsOnPage;
        }

        /// <summary>
        /// A position on the design surface (in pixels) in the current page's units.
        /// </summary>
        public double XToPage(double x)
        {
            var page = report?.GetCurrentPage();
            if (page == null) return x;
            return page.Unit.ConvertFromHInches(x / report.Info.Zoom);
        }

        public double YToPage(double y)
        {
            return XToPage(y);
        }

        public double XToPage(int x)
        {
            return XToPage((double)x);
        }

        public double YToPage(int y)
        {
            return YToPage((double)y);
        }

        public void UndoRedoSave(string name)
        {
            UndoRedoSave(name, false);
        }

        public void UndoRedoSave(string name, bool onlyCurrentPage)
        {
            if (report == null) return;
            UndoRedo.Save(name, report, onlyCurrentPage);
        }

        /// <summary>
        /// The page views of the page tabs.
        /// </summary>
        public StiSLPageView PageView { get; }

        public StiSLSelectTool SelectTool { get; } = new StiSLSelectTool();

        /// <summary>
        /// One tab a page of the report, each with the page's view (made anew when the pages changed).
        /// </summary>
        private void UpdatePageTabs()
        {
            var pages = report?.Pages;
            bool same = pages != null && tabControlDesigner.Items.Count == pages.Count;
            for (int index = 0; same && index < pages.Count; index++)
                same = ((tabControlDesigner.Items[index] as TabItem)?.Content as StiSLPageViewControl)?.Page == pages[index];
            if (same) return;

            tabControlDesigner.Items.Clear();
            if (pages == null) return;
            foreach (StiPage page in pages)
                tabControlDesigner.Items.Add(new TabItem { Header = page.Name, Content = new StiSLPageViewControl(this, page) });
            tabControlDesigner.SelectedIndex = Math.Max(0, Math.Min(report.CurrentPage, pages.Count - 1));
        }

        public void Refresh()
        {
            UpdatePageTabs();
            PageView.GetCurrentPageView()?.SetPageVisualLocation(true);
            InvalidateVisual();
            DesignerSLMenu?.RefreshControlState();
        }

        public void Invalidate(StiComponent component)
        {
            Refresh();
        }

        /// <summary>
        /// SL's designer has no windows of its own to own a form.
        /// </summary>
        public void AddOwnedForm(Wf.Form form)
        {
        }

        StiQuickButton[] IStiDesigner.GetQuickButtons(StiComponent component)
        {
            return new StiQuickButton[0];
        }

        /// <summary>
        /// The control is shown by the page that holds it; there is no designer window to open.
        /// </summary>
        void IStiDesigner.ShowDesigner()
        {
        }

        void IStiDesigner.ShowDesigner(object win32Window)
        {
        }

        Wf.DialogResult IStiDesigner.ShowDialogDesigner()
        {
            return Wf.DialogResult.None;
        }

        Wf.DialogResult IStiDesigner.ShowDialogDesigner(object win32Window)
        {
            return Wf.DialogResult.None;
        }
        #endregion

        static StiSLDesignerControl()
        {
            // The designer's undo/redo service, as the SL configuration loads it.
            var undoRedoServices = StiConfig.GetServices(StiLoadServiceType.UndoRedo);
            if (undoRedoServices.Count == 0)
                undoRedoServices.Add(new StiSLUndoRedoService());
        }

        public StiSLDesignerControl()
        {
            PageView = new StiSLPageView(this);
            var root = new DockPanel();
            DockPanel.SetDock(progressLabel, Dock.Top);
            DockPanel.SetDock(tabControlPanels, Dock.Right);
            tabControlPanels.Width = 250;
            root.Children.Add(progressLabel);
            root.Children.Add(tabControlPanels);
            root.Children.Add(tabControlDesigner);
            Content = root;
        }
    }
}
