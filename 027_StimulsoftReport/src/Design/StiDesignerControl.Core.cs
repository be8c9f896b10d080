using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.Ribbon;
using Stimulsoft.Report.Design.Toolbars;
using Stimulsoft.Report.Design.Tools;
using Stimulsoft.Report.QuickButtons;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The report designer control: the tabs of the pages of the report (each a design surface),
    /// the docked panels (properties, dictionary), the ribbon or the main menu with the toolbars,
    /// and the services (tools, panels, undo and redo) that work on the report.
    /// </summary>
    public partial class StiDesignerControl
    {
        #region Fields
        private StiReport report;
        private bool isReportBuilt;
        private bool isDisposingDesigner;
        private int lockToolboxReseting;
        #endregion

        #region Events
        /// <summary>
        /// Occurs after the designer asked its views to repaint.
        /// </summary>
        public event EventHandler RefreshDesigner;

        /// <summary>
        /// Occurs after the selection of components has changed.
        /// </summary>
        public event EventHandler SelectedObjectsChanged;

        /// <summary>
        /// Occurs after components were added, removed or changed.
        /// </summary>
        public event EventHandler ComponentsChanged;

        /// <summary>
        /// Occurs when the tools of the toolbox are switched off before one is switched on.
        /// </summary>
        public event EventHandler ResetingToolbox;
        #endregion

        #region Properties.Report
        /// <summary>
        /// Gets or sets the report the designer shows.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiReport Report
        {
            get
            {
                return report;
            }
            set
            {
                SetReport(value);
            }
        }

        /// <summary>
        /// Gets the settings of the designer for the report.
        /// </summary>
        [Browsable(false)]
        public StiDesignerInfo Info => report?.Info;

        IStiDesignerBase IStiDesignerBase.DesignerControl => this;

        /// <summary>
        /// Gets the designer form (or other window) the control stands in; it becomes the Designer
        /// of the report.
        /// </summary>
        [Browsable(false)]
        public IStiDesigner ParentDesigner => FindForm() as IStiDesigner;

        [Browsable(false)]
        public bool IsModalMode { get; set; }

        [Browsable(false)]
        public StiNodesMemory NodesMemory { get; } = new StiNodesMemory();

        /// <summary>
        /// Gets or sets whether the designer shows the aliases of the data instead of their names.
        /// </summary>
        [Browsable(false)]
        public bool UseAliases { get; set; }

        [Browsable(false)]
        public Hashtable TextAliasesHash { get; } = new Hashtable();

        [Browsable(false)]
        public bool ReportNeverSaved { get; set; } = true;

        [Browsable(false)]
        public string ReportItemKey { get; set; }

        /// <summary>
        /// Gets or sets the file the report is saved to.
        /// </summary>
        [Browsable(false)]
        public string ReportFileName
        {
            get
            {
                return report?.ReportFile;
            }
            set
            {
                if (report != null) report.ReportFile = value;
                UpdateTitle();
            }
        }

        [Browsable(false)]
        public string CloudReport { get; set; }

        [Browsable(false)]
        public StiComponentsCollection ComponentsOnReport => report?.GetComponents() ?? new StiComponentsCollection();

        [Browsable(false)]
        public StiComponentsCollection ComponentsOnPage => report?.GetCurrentPage()?.GetComponents() ?? new StiComponentsCollection();

        [Browsable(false)]
        public StiComponentsCollection SelectedComponentsOnPage => report?.GetCurrentPage()?.GetSelectedComponents() ?? new StiComponentsCollection();

        [Browsable(false)]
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

        /// <summary>
        /// Gets the selected object: the selected component, the page or the report; null while nothing
        /// is selected (the builder then shows the first page's tab; the properties panel shows the report).
        /// </summary>
        [Browsable(false)]
        public object SelectedObject
        {
            get
            {
                var selected = GetSelectedObjects();
                if (selected.Length == 0 || selected[0] is StiReport selectedReport && !selectedReport.IsSelected) return null;
                return selected[0];
            }
            set
            {
                // Setting an object selects it alone; null clears the selection.
                if (report == null) return;
                report.ResetSelection();
                if (value is StiComponent component) component.Select();
                else if (value is StiReport selectedReport) selectedReport.Select();
            }
        }
        #endregion

        #region Properties.Parts
        [Browsable(false)]
        public StiBuilder Builder { get; private set; }

        [Browsable(false)]
        public StiPageView PageView { get; private set; }

        /// <summary>
        /// Gets the view of the current page.
        /// </summary>
        [Browsable(false)]
        public StiPageViewControl CurrentPageView => PageView?.GetCurrentPageView();

        /// <summary>
        /// Gets the services of the designer: its tools, panels, toolbars and undo.
        /// </summary>
        [Browsable(false)]
        public StiServiceContainer Services { get; } = new StiServiceContainer();

        /// <summary>
        /// Gets or sets the tool that gets the mouse on the pages.
        /// </summary>
        [Browsable(false)]
        public StiToolService CurrentTool { get; set; }

        [Browsable(false)]
        public StiSelectToolService SelectTool => Services.GetServices(typeof(StiToolService)).ToArray().OfType<StiSelectToolService>().FirstOrDefault();

        [Browsable(false)]
        public StiCreateToolService CreateTool => Services.GetServices(typeof(StiToolService)).ToArray().OfType<StiCreateToolService>().FirstOrDefault();

        [Browsable(false)]
        public StiUndoRedoService UndoRedo => Services.GetService(typeof(StiUndoRedoService)) as StiUndoRedoService;

        /// <summary>
        /// Gets whether the designer shows the ribbon instead of the main menu and toolbars.
        /// </summary>
        [Browsable(false)]
        public bool IsRibbonGuiMode { get; private set; }

        [Browsable(false)]
        public StiRibbonDesignerUserControl RibbonDesignerUserControl { get; private set; }

        [Browsable(false)]
        public RibbonControl RibbonControl => RibbonDesignerUserControl?.RibbonControl;

        [Browsable(false)]
        public StiDesignerPreviewControl DesignerPreviewControl { get; set; }

        /// <summary>
        /// The preview tab of the WinRT viewer; the tab sets itself here when it is made.
        /// </summary>
        [Browsable(false)]
        public StiDesignerRTPreviewControl DesignerRTPreviewControl { get; set; }

        /// <summary>
        /// The preview tab of the Silverlight viewer; the tab sets itself here when it is made.
        /// </summary>
        [Browsable(false)]
        public StiDesignerSLPreviewControl DesignerSLPreviewControl { get; set; }

        [Browsable(false)]
        public Bar DockBarLeft { get; set; }

        [Browsable(false)]
        public Bar DockBarRight { get; set; }

        [Browsable(false)]
        public Bar DockBarTop { get; set; }

        [Browsable(false)]
        public Bar DockBarBottom { get; set; }

        /// <summary>
        /// Gets or sets whether repaints of the designer are skipped.
        /// </summary>
        [Browsable(false)]
        public bool LockRefreshDesigner { get; set; }
        #endregion

        #region Methods.Report
        /// <summary>
        /// Shows a report: it becomes designed by this designer, its pages get tabs and the panels
        /// show it.
        /// </summary>
        private void SetReport(StiReport value)
        {
            if (report != null && report != value)
            {
                report.IsDesigning = false;
                if (report.Designer == ParentDesigner) report.Designer = null;
            }

            report = value;
            if (report == null)
            {
                Builder?.BuildReport(true);
                return;
            }

            report.IsDesigning = true;
            if (report.Info == null) report.Info = new StiDesignerInfo(report);
            var parent = ParentDesigner;
            if (parent != null) report.Designer = parent;
            if (report.Pages.Count == 0) report.Pages.Add(new StiPage(report));
            if (report.CurrentPage < 0 || report.CurrentPage >= report.Pages.Count) report.CurrentPage = 0;
            // The docked components (the bands) stand where their dock places them: a report made in code leaves
            // them where they were made, which its rendering ignores but the page view draws.
            foreach (StiPage page in report.Pages)
            {
                page.Zoom = report.Info.Zoom;
                page.DockToContainer();
            }

            // The undo keeps its history: an undo of the whole report sets the restored report here, and
            // the commands that open or make another report clear it themselves.
            BuildReport();
            UpdateTitle();
        }

        /// <summary>
        /// Builds the tabs of the report's pages once the control stands in its window: the viewer of
        /// the preview tab goes beside the control, into its parent (the designer window hands the
        /// report to the control before it adds the control).
        /// </summary>
        private void BuildReport()
        {
            isReportBuilt = Parent != null;
            if (!isReportBuilt) return;

            Builder?.BuildReport(true);
            InvokeSelectedObjectsChanged();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            var parent = ParentDesigner;
            if (report != null && parent != null && report.Designer != parent)
            {
                report.Designer = parent;
                // The dictionary builds for a report that has its designer: the control got its window after the
                // report, so the dictionary is built now.
                InvokeRefreshDictionary();
            }
            if (report != null && !isReportBuilt) BuildReport();
        }

        /// <summary>
        /// Returns the title of the designer window: the name of the report and its file.
        /// </summary>
        public string GetDesignerTitle()
        {
            var title = StiLocalization.Get("FormDesigner", "title");
            if (report == null) return title;

            var name = string.IsNullOrEmpty(report.ReportFile) ? report.ReportName : Path.GetFileName(report.ReportFile);
            return string.IsNullOrEmpty(name) ? title : $"{name} - {title}";
        }

        private void UpdateTitle()
        {
            var form = FindForm();
            if (form != null && form is IStiDesigner) form.Text = GetDesignerTitle();
        }
        #endregion

        #region Methods.Selection
        /// <summary>
        /// Gets the objects the properties panel shows: the selected components of the current
        /// page, else the page when it is selected, else the report.
        /// </summary>
        public object[] GetSelectedObjects()
        {
            var page = report?.GetCurrentPage();
            if (page == null) return report != null ? new object[] { report } : new object[0];

            var selected = page.GetSelectedComponents().Cast<StiComponent>().Where(c => !(c is StiPage)).Cast<object>().ToArray();
            if (selected.Length > 0) return selected;
            if (page.IsSelected) return new object[] { page };
            return new object[] { report };
        }

        public StiComponentsCollection GetSelected() => SelectedComponentsOnPage;

        /// <summary>
        /// Shows the selection in the properties panel.
        /// </summary>
        /// <summary>
        /// While set, the selection is not passed to the properties panel.
        /// </summary>
        [Browsable(false)]
        public bool LockAddSelectedToPropertyGrid { get; set; }

        public void AddSelectedToPropertyGrid()
        {
            if (LockAddSelectedToPropertyGrid) return;
            GetPropertiesService()?.RefreshComponent();
        }

        /// <summary>
        /// Shows a component that was just put into the page and selected in the properties panel.
        /// </summary>
        public void AddSelectedToPropertyGrid(object component)
        {
            AddSelectedToPropertyGrid();
        }

        public StiPropertiesPanelService GetPropertiesService()
        {
            return Services.GetServices(typeof(StiPanelService)).ToArray().OfType<StiPropertiesPanelService>().FirstOrDefault();
        }

        public StiDictionaryPanelService GetDictionaryService()
        {
            return Services.GetServices(typeof(StiPanelService)).ToArray().OfType<StiDictionaryPanelService>().FirstOrDefault();
        }

        public void InvokeSelectedObjectsChanged()
        {
            AddSelectedToPropertyGrid();
            SelectedObjectsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeComponentsChanged()
        {
            ComponentsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Opens the editor of the selected component.
        /// </summary>
        public void DesignSelectedComponent()
        {
            // A component selected with its container goes with it (as the clipboard's group takes it), so a band or
            // cross-tab selected with its components is still the one component to design.
            var selected = SelectedComponentsOnPage.ToList().Where(c => !(c.Parent is StiContainer p && !(p is StiPage) && IsInSelection(p))).ToList();
            var component = selected.Count == 1 ? selected[0] : null;
            if (component == null) return;

            var designer = StiComponentDesigner.GetComponentDesigner(this, component.GetType());
            UndoRedoSave(component.LocalizedName, true);
            if (designer.Design(component) == DialogResult.Cancel)
                UndoRedo?.UndoStackPop();
            Refresh();
            AddSelectedToPropertyGrid();
        }

        private static bool IsInSelection(StiContainer container) =>
            container.IsSelected || container.Parent is StiContainer p && !(p is StiPage) && IsInSelection(p);

        public StiQuickButton[] GetQuickButtons(StiComponent component)
        {
            return new StiQuickButton[0];
        }

        public void ShowReportCheckerError(StiReportCheckerErrorParameters parameters)
        {
            var component = parameters?.Check?.Element as StiComponent;
            if (component?.Page == null || report == null) return;

            report.CurrentPage = report.Pages.IndexOf(component.Page);
            report.GetCurrentPage().ResetSelection();
            component.Select();
            Builder.BuildReport(false);
            InvokeSelectedObjectsChanged();
        }
        #endregion

        #region Methods.Coordinates
        /// <summary>
        /// Converts a horizontal pixel of the current page view into the units of the page,
        /// measured from the left margin.
        /// </summary>
        public double XToPage(int x)
        {
            var page = report?.GetCurrentPage();
            if (page == null) return 0;

            var hinches = x / StiScaleUI.Factor / page.Zoom;
            if (!page.IsForm) hinches -= page.Unit.ConvertToHInches(page.Margins.Left);
            return page.Unit.ConvertFromHInches(hinches);
        }

        /// <summary>
        /// Converts a vertical pixel of the current page view into the units of the page, measured
        /// from the top margin.
        /// </summary>
        public double YToPage(int y)
        {
            var page = report?.GetCurrentPage();
            if (page == null) return 0;

            var hinches = y / StiScaleUI.Factor / page.Zoom;
            if (!page.IsForm) hinches -= page.Unit.ConvertToHInches(page.Margins.Top);
            return page.Unit.ConvertFromHInches(hinches);
        }
        #endregion

        #region Methods.UndoRedo
        public void UndoRedoSave(string name)
        {
            UndoRedoSave(name, false);
        }

        /// <summary>
        /// Saves the state of the report (or of its current page) as an undo point.
        /// </summary>
        public void UndoRedoSave(string name, bool onlyCurrentPage)
        {
            var service = UndoRedo;
            if (service == null || !service.ServiceEnabled || report == null) return;

            service.Save(name, report, onlyCurrentPage, this);
            report.IsModified = true;
        }
        #endregion

        #region Methods.Refresh
        /// <summary>
        /// Repaints the pages, the rulers and the names of the tabs.
        /// </summary>
        public override void Refresh()
        {
            if (LockRefreshDesigner) return;

            base.Refresh();
            Builder?.RefreshDesigner();
            RefreshDesigner?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Repaints the component on its page.
        /// </summary>
        public void Invalidate(StiComponent component)
        {
            var view = CurrentPageView?.View;
            if (view == null || component == null) return;

            var rect = StiViewControl.GetComponentRect(component);
            rect.Inflate(StiViewControl.HandleSize, StiViewControl.HandleSize);
            view.Invalidate(rect);
        }

        /// <summary>
        /// Shows the information of the current tool in the status bar.
        /// </summary>
        public void InvokeRefreshStatusBar()
        {
            CurrentTool?.SetStatusBar();
        }

        /// <summary>
        /// Switches the tools of the toolbox off; the tool that calls it switches itself on after.
        /// </summary>
        public void InvokeResetingToolbox()
        {
            if (lockToolboxReseting > 0) return;
            lockToolboxReseting++;
            try
            {
                foreach (StiToolService tool in Services.GetServices(typeof(StiToolService)))
                    tool.Reset();
                ResetingToolbox?.Invoke(this, EventArgs.Empty);
            }
            finally
            {
                lockToolboxReseting--;
            }
        }
        #endregion

        #region Methods.IStiDesignerBase
        /// <summary>
        /// Makes the form owned by the window of the designer.
        /// </summary>
        public void AddOwnedForm(Form form)
        {
            var owner = FindForm();
            if (owner != null && form != null && form != owner) owner.AddOwnedForm(form);
        }
        #endregion

        #region Methods.Keys
        /// <summary>
        /// Runs the keys pressed while the page's view has the keyboard, or the page view control that holds it
        /// (which the designer focuses after undo, redo and its menus); undo and redo also while a tree of the panels
        /// has it (the dictionary, where a drop from it leaves the keyboard, keeps only its own clipboard keys).
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            var pageView = CurrentPageView;
            var undoKey = keyData == (Keys.Control | Keys.Z) || keyData == (Keys.Control | Keys.Y);
            if (pageView != null && (pageView.Focused || pageView.View.Focused || undoKey && FromHandle(msg.HWnd) is TreeView))
            {
                var e = new KeyEventArgs(keyData);
                ProcessKey(e);
                if (e.Handled) return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Runs the action of a key pressed on a page.
        /// </summary>
        public void ProcessKey(KeyEventArgs e)
        {
            if (report == null) return;

            // The clipboard and undo keys, which the designer's bars hand on to the page (AutoDispatchShortcuts).
            if (e.Modifiers == Keys.Control)
            {
                e.Handled = true;
                switch (e.KeyCode)
                {
                    case Keys.Z: StiActions.Clipboard.InvokeUndo(this); return;
                    case Keys.Y: StiActions.Clipboard.InvokeRedo(this); return;
                    case Keys.X: StiActions.Clipboard.InvokeCut(this); return;
                    case Keys.C: StiActions.Clipboard.InvokeCopy(this); return;
                    case Keys.V: StiActions.Clipboard.InvokePaste(this); return;
                    case Keys.A: StiActions.Clipboard.InvokeSelectAll(this); return;
                }
                e.Handled = false;
            }

            switch (e.KeyCode)
            {
                case Keys.Delete:
                    StiActions.Clipboard.InvokeDelete(this);
                    e.Handled = true;
                    break;

                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    MoveSelected(e.KeyCode, e.Shift);
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Moves the selected components one step of the grid (with Shift: resizes them).
        /// </summary>
        private void MoveSelected(Keys key, bool resize)
        {
            var selected = SelectedComponentsOnPage.Cast<StiComponent>().Where(c => !c.Locked).ToList();
            if (selected.Count == 0) return;

            var page = report.GetCurrentPage();
            var step = report.Info.AlignToGrid ? page.GridSize : page.Unit.ConvertFromHInches(1d);
            double dx = key == Keys.Left ? -step : key == Keys.Right ? step : 0;
            double dy = key == Keys.Up ? -step : key == Keys.Down ? step : 0;

            UndoRedoSave(StiLocalization.Get("FormDesigner", resize ? "Size" : "Move", false) ?? "Move", true);
            foreach (var comp in selected)
            {
                if (resize)
                {
                    comp.Width = Math.Max(0, comp.Width + dx);
                    comp.Height = Math.Max(0, comp.Height + dy);
                }
                else
                {
                    comp.Left += dx;
                    comp.Top += dy;
                }
            }
            report.IsModified = true;
            InvokeComponentsChanged();
            Refresh();
            AddSelectedToPropertyGrid();
        }
        #endregion

        #region Methods.Services
        /// <summary>
        /// Creates the services of the designer: a copy of each enabled service that the designer's
        /// options register (its undo and redo, tools, panels, toolbars and configuration); the ribbon's
        /// toolbox (its Insert tab) only where the designer shows the ribbon.
        /// </summary>
        private void CreateServices()
        {
            var services = StiDesignerOptions.UndoRedo.Cast<StiDesignerInitService>()
                .Concat(StiDesignerOptions.Tools)
                .Concat(StiDesignerOptions.Panels)
                .Concat(StiDesignerOptions.Toolbars)
                .Concat(StiDesignerOptions.DesignerConfig)
                .Where(service => service.ServiceEnabled && (IsRibbonGuiMode || !(service is StiRibbonToolboxToolbarService)));

            foreach (var service in services)
                Services.Add((StiDesignerInitService)service.Clone());

            foreach (StiDesignerInitService service in Services)
            {
                try
                {
                    service.Init(this);
                }
                catch (Exception exception)
                {
                    StiExceptionProvider.Show(exception);
                }
            }

            SelectTool?.Activate();
        }

        /// <summary>
        /// Frees the services and the views of the designer.
        /// </summary>
        public void DisposeDesigner()
        {
            if (isDisposingDesigner) return;
            isDisposingDesigner = true;

            foreach (StiDesignerInitService service in Services.ToArray())
            {
                try
                {
                    service.Dispose();
                }
                catch
                {
                }
            }
            Services.Clear();
            Builder?.Dispose();
            PageView?.Dispose();

            if (report != null)
            {
                report.IsDesigning = false;
                report.Designer = null;
            }
        }
        #endregion

        #region Methods.Static
        private static string GetConfigPath(string fileName)
        {
            // The files of the designer stand beside the settings: in the Stimulsoft folder of the local application data.
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft");
            return Path.Combine(folder, fileName);
        }

        public static string GetDefaultDesignerConfigPath() =>
            string.IsNullOrEmpty(StiOptions.Designer.DefaultDesignerConfigPath) ? GetConfigPath("DesignerConfig.xml") : StiOptions.Designer.DefaultDesignerConfigPath;

        public static string GetDefaultDockingPanelsConfigPath() =>
            string.IsNullOrEmpty(StiOptions.Designer.DefaultDockingPanelsConfigPath) ? GetConfigPath("DockingPanelsConfig.xml") : StiOptions.Designer.DefaultDockingPanelsConfigPath;

        public static string GetDefaultRibbonDockingPanelsConfigPath() =>
            string.IsNullOrEmpty(StiOptions.Designer.DefaultRibbonDesignerConfigPath) ? GetConfigPath("RibbonDockingPanelsConfig.xml") : StiOptions.Designer.DefaultRibbonDesignerConfigPath;

        public static string GetDefaultRibbonQatConfigPath() =>
            string.IsNullOrEmpty(StiOptions.Designer.DefaultRibbonDesignerQatConfigPath) ? GetConfigPath("RibbonQatConfig.xml") : StiOptions.Designer.DefaultRibbonDesignerQatConfigPath;
        #endregion

        #region Constructors
        public StiDesignerControl() : this(null)
        {
        }

        public StiDesignerControl(StiReport report) : this(report, null, false)
        {
        }

        /// <summary>
        /// Creates the designer for the report (a new one when null); isRibbonGuiMode shows the
        /// ribbon instead of the main menu and the toolbars.
        /// </summary>
        public StiDesignerControl(StiReport report, string cloudReport, bool isRibbonGuiMode)
        {
            StiOptions.Engine.GlobalEvents.InvokeLoadingDesigner(this, EventArgs.Empty);

            InitializeComponent();

            this.CloudReport = cloudReport;
            this.IsRibbonGuiMode = isRibbonGuiMode;
            this.PageView = new StiPageView(this);
            this.Builder = new StiBuilder(this);
            // The menu of the page tabs (new, rename, delete, move, setup, the code tab) opens on a right click of the tab strip.
            this.ContextMenuBar.SetContextMenuEx(this.TabControl, this.cmPageContextMenu);

            if (isRibbonGuiMode)
            {
                this.MainMenu.Visible = false;
                this.RibbonDesignerUserControl = new StiRibbonDesignerUserControl(this) { Dock = DockStyle.Top };
                this.Controls.Add(this.RibbonDesignerUserControl);
            }

            CreateServices();

            this.Report = report ?? new StiReport();

            // The options the designer saved (its configuration service) are read back into the new designer, and
            // the recent files into its items.
            DesignerConfig?.Load();
            DesignerConfig?.InitializeRecentFiles();

            StiOptions.Engine.GlobalEvents.InvokeLoadedDesigner(this, EventArgs.Empty);
        }
        #endregion
    }
}
