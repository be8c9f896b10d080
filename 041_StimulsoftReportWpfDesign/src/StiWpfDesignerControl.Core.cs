using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.WpfDesign.Animation;
using Wf = System.Windows.Forms;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The core of the V3 WPF designer control: the report it designs, the state its ribbon, tabs, panels and services
    /// read (selection, file, aliases, undo), and the members of its interfaces. Its layout is StiWpfDesignerControl.xaml;
    /// the generated part (StiWpfDesignerControl.g.cs) connects the named elements of the layout and their handlers.
    /// </summary>
    public partial class StiWpfDesignerControl : IStiDesignerBase
    {
        #region Fields
        private StiReport report;

        /// <summary>
        /// The picture of the components dragged from the toolbox or the dictionary over the page, and the last position
        /// it was moved to.
        /// </summary>
        internal StiWpfDesignerDragDropAdorner dragDropAnimation;
        internal Point dragDropOldCurrentPosition;
        #endregion

        #region Properties.Report
        /// <summary>
        /// Gets or sets the report the designer shows; the designer becomes the report's designer control.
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

        /// <summary>
        /// Gets the settings of the designer kept with the report.
        /// </summary>
        [Browsable(false)]
        public StiDesignerInfo Info => report?.Info;

        [Browsable(false)]
        public IStiDesignerBase DesignerControl => this;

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
            }
        }
        #endregion

        #region Properties.Components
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

        public StiComponentsCollection GetSelected() => SelectedComponentsOnPage;
        #endregion

        #region Properties.Builder
        private StiBuilder builder;
        /// <summary>
        /// Gets the builder of the designer's tabs: a tab with the page view of each page, the code and the preview tab.
        /// </summary>
        [Browsable(false)]
        public StiBuilder Builder => builder ?? (builder = new StiBuilder(this));
        #endregion

        #region Properties.Services
        private Stimulsoft.Base.Services.StiServiceContainer services;
        /// <summary>
        /// Gets the services of the designer: copies of the designer options' tools, panels, toolbars, main menu,
        /// context menu and configuration services, each bound to this designer.
        /// </summary>
        [Browsable(false)]
        public Stimulsoft.Base.Services.StiServiceContainer Services
        {
            get
            {
                if (services == null)
                {
                    services = new Stimulsoft.Base.Services.StiServiceContainer();
                    var all = StiWpfDesignerOptions.Tools.Cast<StiWpfDesignerInitService>()
                        .Concat(StiWpfDesignerOptions.Panels.Cast<StiWpfDesignerInitService>())
                        .Concat(StiWpfDesignerOptions.Toolbars.Cast<StiWpfDesignerInitService>())
                        .Concat(StiWpfDesignerOptions.MainMenu.Cast<StiWpfDesignerInitService>())
                        .Concat(StiWpfDesignerOptions.ContextMenu.Cast<StiWpfDesignerInitService>())
                        .Concat(StiWpfDesignerOptions.DesignerConfig.Cast<StiWpfDesignerInitService>());
                    foreach (var service in all)
                    {
                        var copy = (StiWpfDesignerInitService)service.Clone();
                        services.Add(copy);
                        copy.Init(this);
                    }
                }
                return services;
            }
        }

        private StiWpfCreateToolService createTool;
        /// <summary>
        /// Gets or sets the create tool (the toolbox sets it; else the one of the designer's services).
        /// </summary>
        [Browsable(false)]
        public StiWpfCreateToolService CreateTool
        {
            get => createTool ?? (createTool = Services.GetServices(typeof(StiWpfToolService)).ToArray().OfType<StiWpfCreateToolService>().FirstOrDefault());
            set => createTool = value;
        }

        private StiWpfPageView pageView;
        /// <summary>
        /// Gets the page views of the designer (the tab of each page holds one).
        /// </summary>
        [Browsable(false)]
        public StiWpfPageView PageView => pageView ?? (pageView = new StiWpfPageView(this));

        /// <summary>
        /// Gets the index of the code tab, which follows the tabs of the pages.
        /// </summary>
        [Browsable(false)]
        public int PageCodeIndex => Report?.Pages.Count ?? 0;

        /// <summary>
        /// Gets the index of the preview tab, which follows the code tab.
        /// </summary>
        [Browsable(false)]
        public int PagePreviewIndex => PageCodeIndex + 1;

        /// <summary>
        /// Gets or sets the components that the next update of the page view redraws.
        /// </summary>
        [Browsable(false)]
        public StiComponentsCollection ComponentsToUpdate { get; set; } = new StiComponentsCollection();

        /// <summary>
        /// Occurs when the zoom of the report changes.
        /// </summary>
        public event EventHandler ZoomChanged;

        /// <summary>
        /// Sets the zoom of the report (1 is 100%) and tells the page views, which size their pages by it.
        /// </summary>
        public void SetZoom(double zoom)
        {
            if (Report == null) return;
            Report.Info.Zoom = zoom;
            ZoomChanged?.Invoke(this, EventArgs.Empty);
        }
        private StiWpfUndoRedoService undoRedo;
        /// <summary>
        /// Gets the undo service of the designer: the first of the designer options' undo services, bound to this designer.
        /// </summary>
        [Browsable(false)]
        public StiWpfUndoRedoService UndoRedo
        {
            get
            {
                if (undoRedo == null)
                {
                    var service = StiWpfDesignerOptions.UndoRedo.FirstOrDefault();
                    if (service != null)
                    {
                        undoRedo = (StiWpfUndoRedoService)service.Clone();
                        undoRedo.Init(this);
                    }
                }
                return undoRedo;
            }
        }
        #endregion

        #region Methods.IStiDesignerBase
        /// <summary>
        /// Saves the state of the report (or of its current page only) for undo, under the name of the change.
        /// </summary>
        public void UndoRedoSave(string name)
        {
            UndoRedoSave(name, false);
        }

        public void UndoRedoSave(string name, bool onlyCurrentPage)
        {
            var service = UndoRedo;
            if (service == null || report == null) return;

            service.Save(name, report, onlyCurrentPage, this);
            report.IsModified = true;
        }

        public double XToPage(int x)
        {
            return StiConvert.XToPage(this, x);
        }

        public double YToPage(int y)
        {
            return StiConvert.YToPage(this, y);
        }

        /// <summary>
        /// Makes the window that holds the designer the owner of a WinForms form (an editor the designer opens).
        /// </summary>
        public void AddOwnedForm(Wf.Form form)
        {
            if (form == null) return;

            var window = Window.GetWindow(this);
            if (window == null) return;

            IntPtr owner = new WindowInteropHelper(window).Handle;
            if (owner != IntPtr.Zero)
                SetWindowLongPtr(form.Handle, GWL_HWNDPARENT, owner);
        }

        private const int GWL_HWNDPARENT = -8;

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong32(IntPtr hWnd, int index, int value);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int index, IntPtr value);

        private static void SetWindowLongPtr(IntPtr hWnd, int index, IntPtr value)
        {
            if (IntPtr.Size == 8)
                SetWindowLongPtr64(hWnd, index, value);
            else
                SetWindowLong32(hWnd, index, value.ToInt32());
        }
        #endregion

        #region Methods.IStiWpfDesignerControl
        /// <summary>
        /// Gets or sets the style that the style tool and new components take ("use last format").
        /// </summary>
        [Browsable(false)]
        public StiBaseStyle CurrentStyle { get; set; }

        public StiBaseStyle GetCurrentStyle()
        {
            return CurrentStyle;
        }

        /// <summary>
        /// Returns the page of the page tab shown; null while the code or preview tab is shown.
        /// </summary>
        public StiPage GetCurrentPageViewPage()
        {
            return IsTabPageSelected() ? report?.GetCurrentPage() : null;
        }

        /// <summary>
        /// Returns whether a page's tab is shown (the page tabs come before the code and preview tabs).
        /// </summary>
        public bool IsTabPageSelected()
        {
            return report != null && tabControlDesigner != null && tabControlDesigner.SelectedIndex >= 0 &&
                tabControlDesigner.SelectedIndex < report.Pages.Count;
        }
        #endregion

        #region Methods.Refresh
        /// <summary>
        /// Redraws the page views and the rulers and renames the page tabs.
        /// </summary>
        public void Refresh()
        {
            if (report == null) return;
            Builder.RefreshDesigner();
        }

        /// <summary>
        /// Redraws the page views, with the builder's animation when asked.
        /// </summary>
        public void Refresh(bool allowAnimation)
        {
            if (report == null) return;
            Builder.RefreshDesigner(allowAnimation);
        }

        /// <summary>
        /// Applies the current theme to the page views.
        /// </summary>
        public void ApplyCurrentTheme()
        {
            if (report == null) return;
            Builder.ApplyCurrentTheme();
        }

        /// <summary>
        /// Switches the toolbox to the select tool.
        /// </summary>
        public void ActivateSelectTool()
        {
            SelectTool?.Activate();
        }
        #endregion

        #region Methods.DragDrop
        /// <summary>
        /// Shows the picture of the dragged components over the current page view.
        /// </summary>
        public void DragDropStartAnimation(StiComponent[] components)
        {
            DragDropStopAnimation();

            var view = PageView?.GetCurrentPageView();
            if (view == null || components == null || components.Length == 0) return;

            var layer = AdornerLayer.GetAdornerLayer(view);
            if (layer == null) return;

            dragDropAnimation = new StiWpfDesignerDragDropAdorner(components, view);
            layer.Add(dragDropAnimation);
        }

        /// <summary>
        /// Moves the picture of the dragged components to the position (in the page view's coordinates).
        /// </summary>
        public void DragDropSetOffsets(Point position)
        {
            dragDropAnimation?.SetOffsets(position.X, position.Y);
        }

        /// <summary>
        /// Removes the picture of the dragged components.
        /// </summary>
        public void DragDropStopAnimation()
        {
            if (dragDropAnimation == null) return;

            var layer = dragDropAnimation.Parent as AdornerLayer;
            layer?.Remove(dragDropAnimation);
            dragDropAnimation = null;
            dragDropOldCurrentPosition = new Point(0, 0);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the layout (src/StiWpfDesignerControl.xaml); the generated part connects its named elements.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded) return;
            _contentLoaded = true;

            var resourceLocater = new Uri("/Stimulsoft.Report.WpfDesign;component/src/stiwpfdesignercontrol.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }
        #endregion

        public StiWpfDesignerControl() : this(null)
        {
        }

        public StiWpfDesignerControl(StiReport report)
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Report = report ?? new StiReport();
        }
    }
}
