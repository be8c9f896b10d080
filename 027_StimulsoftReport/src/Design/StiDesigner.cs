/*
 * Wraps the report designer control in a top-level window. Almost every instance member passes
 * straight through to the docked designer control, which holds the report, the selection, undo
 * state and file information. The static events and static settings do not belong to any instance;
 * they read and write the shared option objects, so they affect every designer in the process. The
 * constructor builds the control, restores the saved window bounds under the "DesignerWindow" key,
 * and OnFormClosed saves them under the same key. WndProc adds taskbar thumbnail buttons that
 * invoke the open, save and new-report menu actions on the hosted control.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.DesktopIntegration;
using Stimulsoft.Controls.DesktopIntegration.ThumbnailButtons;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.QuickButtons;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Provides access for change of a report.
    /// </summary>
    public class StiDesigner : Form, IStiDesigner, IStiDesignerBase
    {
        #region IStiDesigner
        /// <summary>
        /// Reads and writes go straight to the hosted designer control, so the form keeps no report
        /// of its own. DefaultValue(null) tells the Windows Forms designer that null is the
        /// unchanged value and need not be serialized.
        /// </summary>
        [DefaultValueAttribute(null)]
        public StiReport Report
        {
            get
            {
                return this.designerControl.Report;
            }
            set
            {
                designerControl.Report = value;
            }
        }

        /// <summary>
        /// Returns the same control instance that the constructor docks into the form, typed as
        /// IStiDesignerBase. Callers that keep it hold the live control, which OnFormClosed
        /// disposes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IStiDesignerBase DesignerControl
        {
            get
            {
                return this.designerControl;
            }
        }

        /// <summary>
        /// The form adds nothing to the info object it returns; it passes on whatever the designer
        /// control holds.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDesignerInfo Info
        {
            get
            {
                return this.designerControl.Info;
            }
        }

        /// <summary>
        /// The property is virtual so a subclass can change it, but the base version stores nothing
        /// and passes both get and set to the control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsModalMode
        {
            get
            {
                return designerControl.IsModalMode;
            }
            set
            {
                designerControl.IsModalMode = value;
            }
        }

        /// <summary>
        /// Like the members below, this is a read-only pass-through with the property-grid and
        /// serialization attributes, so it never shows in a property grid and is never written into
        /// designer-generated code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiNodesMemory NodesMemory => designerControl.NodesMemory;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UseAliases
        {
            get
            {
                return designerControl.UseAliases;
            }
            set
            {
                designerControl.UseAliases = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Hashtable TextAliasesHash => designerControl.TextAliasesHash;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Stimulsoft.Report.Components.StiComponentsCollection ComponentsOnReport => designerControl.ComponentsOnReport;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Stimulsoft.Report.Components.StiComponentsCollection ComponentsOnPage => designerControl.ComponentsOnPage;

        /// <summary>
        /// The four collections differ only in which list the designer control returns: all
        /// components of the report, those on the current page, and two selection lists on the
        /// page. Any of them may be empty.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Stimulsoft.Report.Components.StiComponentsCollection SelectedTextComponentsOnPage => designerControl.SelectedTextComponentsOnPage;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Stimulsoft.Report.Components.StiComponentsCollection SelectedComponentsOnPage => designerControl.SelectedComponentsOnPage;

        /// <summary>
        /// The setter writes through to the control, so setting the flag here has the same effect
        /// as setting it on DesignerControl.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReportNeverSaved
        {
            get
            {
                return designerControl.ReportNeverSaved;
            }
            set
            {
                designerControl.ReportNeverSaved = value;
            }
        }

        /// <summary>
        /// Both the key and the file name are held on the control; the form keeps no copy, so the
        /// values cannot get out of step.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReportItemKey
        {
            get
            {
                return designerControl.ReportItemKey;
            }
            set
            {
                designerControl.ReportItemKey = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReportFileName
        {
            get
            {
                return designerControl.ReportFileName;
            }
            set
            {
                designerControl.ReportFileName = value;
            }
        }

        /// <summary>
        /// The component is passed through unchanged. The form does no null check, so any null
        /// handling is up to the designer control.
        /// </summary>
        public StiQuickButton[] GetQuickButtons(StiComponent component)
        {
            return designerControl.GetQuickButtons(component);
        }

        public void ShowReportCheckerError(StiReportCheckerErrorParameters parameters)
        {
            designerControl.ShowReportCheckerError(parameters);
        }

        /// <summary>
        /// The designer control does both coordinate conversions. The form adds no offset of its
        /// own, so x and y must be in the coordinate space the control expects.
        /// </summary>
        public double XToPage(int x)
        {
            return designerControl.XToPage(x);
        }

        public double YToPage(int y)
        {
            return designerControl.YToPage(y);
        }

        /// <summary>
        /// The two overloads differ only in the onlyCurrentPage flag. Both hand their arguments on
        /// unchanged.
        /// </summary>
        public void UndoRedoSave(string name)
        {
            designerControl.UndoRedoSave(name);
        }

        public void UndoRedoSave(string name, bool onlyCurrentPage)
        {
            designerControl.UndoRedoSave(name, onlyCurrentPage);
        }

        /// <summary>
        /// Drag & drop operation started to the form event.
        /// </summary>
        public static event DragEventHandler DragDropToPage
        {
            // These accessors store the handler in the process-wide StiOptions.Engine.GlobalEvents
            // and not in this form. Because the event is static, a handler hears every designer
            // and stays referenced, keeping its target alive, until it is removed.
            add
            {
                StiOptions.Engine.GlobalEvents.DragDropToPageInDesigner += value;
            }
            // Removal only works with a delegate equal to the one that was added. A second lambda
            // written with the same body is a different delegate and removes nothing.
            remove
            {
                StiOptions.Engine.GlobalEvents.DragDropToPageInDesigner -= value;
            }
        }

        /// <summary>
        /// Drag & drop operation done to the form event.
        /// </summary>
        public static event DragEventHandler DragEnterToPage
        {
            add
            {
                StiOptions.Engine.GlobalEvents.DragEnterToPageInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.DragEnterToPageInDesigner -= value;
            }
        }

        /// <summary>
        /// Drag & Drop operation completed event.
        /// </summary>
        public static event EventHandler DragLeaveFromPage
        {
            add
            {
                StiOptions.Engine.GlobalEvents.DragLeaveFromPageInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.DragLeaveFromPageInDesigner -= value;
            }
        }

        /// <summary>
        /// Drag & Drop operation over control event.
        /// </summary>
        public static event DragEventHandler DragOverPage
        {
            add
            {
                StiOptions.Engine.GlobalEvents.DragOverPageInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.DragOverPageInDesigner -= value;
            }
        }

        /// <summary>
        /// Drag & Drop operation event.
        /// </summary>
        public static event QueryContinueDragEventHandler QueryContinueDragOverPage
        {
            add
            {
                StiOptions.Engine.GlobalEvents.QueryContinueDragOverPageInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.QueryContinueDragOverPageInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when the designer form is loading.
        /// </summary>
        public static event EventHandler LoadingDesigner
        {
            // As with the drag events, subscribing here is the same as subscribing to the matching
            // GlobalEvents member; both reach one handler list.
            add
            {
                StiOptions.Engine.GlobalEvents.LoadingDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.LoadingDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs after the designer form is loaded.
        /// </summary>
        public static event EventHandler LoadedDesigner
        {
            add
            {
                StiOptions.Engine.GlobalEvents.LoadedDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.LoadedDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when the designer form is closing.
        /// </summary>
        public static event CancelEventHandler ClosingDesigner
        {
            // The handler type is CancelEventHandler, so subscribers receive an argument that
            // carries a Cancel flag.
            add
            {
                StiOptions.Engine.GlobalEvents.ClosingDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.ClosingDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs after the designer form is closed.
        /// </summary>
        public static event EventHandler ClosedDesigner
        {
            add
            {
                StiOptions.Engine.GlobalEvents.ClosedDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.ClosedDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when the report is saving in the designer.
        /// </summary>
		public static event StiSavingObjectEventHandler SavingReport
        {
            // SavingReport and GlobalEvents.SavingReportInDesigner are two names for one handler
            // list. Adding through one and removing through the other works.
            add
            {
                StiOptions.Engine.GlobalEvents.SavingReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.SavingReportInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs after the report is saved in the designer.
        /// </summary>
        public static event EventHandler SavedReport
        {
            add
            {
                StiOptions.Engine.GlobalEvents.SavedReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.SavedReportInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when the report is loading in the designer.
        /// </summary>
        public static event StiLoadingObjectEventHandler LoadingReport
        {
            add
            {
                StiOptions.Engine.GlobalEvents.LoadingReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.LoadingReportInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs after the report is loaded in the designer.
        /// </summary>
        public static event EventHandler LoadedReport
        {
            add
            {
                StiOptions.Engine.GlobalEvents.LoadedReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.LoadedReportInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when a new report is creating in the designer.
        /// </summary>
        public static event StiCreatingObjectEventHandler CreatingReport
        {
            // The creating and created pair uses the same global storage as the loading and saving
            // events above.
            add
            {
                StiOptions.Engine.GlobalEvents.CreatingReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.CreatingReportInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when a new report is created in the designer.
        /// </summary>
        public static event EventHandler CreatedReport
        {
            add
            {
                StiOptions.Engine.GlobalEvents.CreatedReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.CreatedReportInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when the page is saving in the designer.
        /// </summary>
        public static event System.EventHandler SavingPage
        {
            // The page and preview events use the plain System.EventHandler type and forward to
            // the global list in the same way as the other events.
            add
            {
                StiOptions.Engine.GlobalEvents.SavingPageInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.SavingPageInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when the page is loading in the designer.
        /// </summary>
        public static event System.EventHandler LoadingPage
        {
            add
            {
                StiOptions.Engine.GlobalEvents.LoadingPageInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.LoadingPageInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when the report is previewing in the designer.
        /// </summary>
        public static event System.EventHandler PreviewingReport
        {
            add
            {
                StiOptions.Engine.GlobalEvents.PreviewingReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.PreviewingReportInDesigner -= value;
            }
        }
        #endregion

        /// <summary>
        /// These static properties read and write StiOptions.Designer, which is shared by the whole
        /// process, so setting one through this class changes it for every designer.
        /// </summary>
        public static bool RunInDesignMode
        {
            get
            {
                return StiOptions.Designer.RunInDesignMode;
            }
            set
            {
                StiOptions.Designer.RunInDesignMode = value;
            }
        }

        public static bool CanDesignerChangeReportFileName
        {
            get
            {
                return StiOptions.Designer.CanDesignerChangeReportFileName;
            }
            set
            {
                StiOptions.Designer.CanDesignerChangeReportFileName = value;
            }
        }

        /// <summary>
        /// The constructor reads this value once, so it only affects designers built after it is
        /// set. A form that is already open keeps its window state.
        /// </summary>
        public static FormWindowState DesignerWindowState
        {
            get
            {
                return StiOptions.Designer.DesignerWindowState;
            }
            set
            {
                StiOptions.Designer.DesignerWindowState = value;
            }
        }

        /// <summary>
        /// The constructor reads StiOptions.Designer.ShowDesignerInTaskbar directly, which is the
        /// same value this property exposes. Changing it later does not update forms that already
        /// exist.
        /// </summary>
        public static bool ShowDesignerInTaskbar
        {
            get
            {
                return StiOptions.Designer.ShowDesignerInTaskbar;
            }
            set
            {
                StiOptions.Designer.ShowDesignerInTaskbar = value;
            }
        }

        public static bool ShowPreviewInMdi
        {
            get
            {
                return StiOptions.Designer.ShowPreviewInMdi;
            }
            set
            {
                StiOptions.Designer.ShowPreviewInMdi = value;
            }
        }

        public static bool DontSaveDockingPanelsConfig
        {
            get
            {
                return StiOptions.Designer.DontSaveDockingPanelsConfig;
            }
            set
            {
                StiOptions.Designer.DontSaveDockingPanelsConfig = value;
            }
        }

        public static bool DontSaveDesignerConfig
        {
            get
            {
                return StiOptions.Designer.DontSaveDesignerConfig;
            }
            set
            {
                StiOptions.Designer.DontSaveDesignerConfig = value;
            }
        }

        public static bool DontSaveEditorConfig
        {
            get
            {
                return StiOptions.Designer.DontSaveEditorConfig;
            }
            set
            {
                StiOptions.Designer.DontSaveEditorConfig = value;
            }
        }

        /// <summary>
        /// Like the other Dont* flags, this one is only stored here. The form code never reads it,
        /// so whatever use it has is in the designer control or elsewhere.
        /// </summary>
        public static bool DontAskSaveReport
        {
            get
            {
                return StiOptions.Designer.DontAskSaveReport;
            }
            set
            {
                StiOptions.Designer.DontAskSaveReport = value;
            }
        }

        /// <summary>
        /// The Default*Path setters store a path in the shared options. The static Get*Path methods
        /// below return paths computed by the designer control type, not these stored values.
        /// </summary>
        public static string DefaultDockingPanelsConfigPath
        {
            get
            {
                return StiOptions.Designer.DefaultDockingPanelsConfigPath;
            }
            set
            {
                StiOptions.Designer.DefaultDockingPanelsConfigPath = value;
            }
        }

        public static string DefaultDesignerConfigPath
        {
            get
            {
                return StiOptions.Designer.DefaultDesignerConfigPath;
            }
            set
            {
                StiOptions.Designer.DefaultDesignerConfigPath = value;
            }
        }

        public static string DefaultTemplatesPath
        {
            get
            {
                return StiOptions.Designer.DefaultTemplatesPath;
            }
            set
            {
                StiOptions.Designer.DefaultTemplatesPath = value;
            }
        }

        public static string DefaultRibbonDesignerConfigPath
        {
            get
            {
                return StiOptions.Designer.DefaultRibbonDesignerConfigPath;
            }
            set
            {
                StiOptions.Designer.DefaultRibbonDesignerConfigPath = value;
            }
        }

        public static string DefaultToolboxSetupConfigPath
        {
            get
            {
                return StiOptions.Designer.DefaultToolboxSetupConfigPath;
            }
            set
            {
                StiOptions.Designer.DefaultToolboxSetupConfigPath = value;
            }
        }

        public static string DefaultRibbonDesignerQatConfigPath
        {
            get
            {
                return StiOptions.Designer.DefaultRibbonDesignerQatConfigPath;
            }
            set
            {
                StiOptions.Designer.DefaultRibbonDesignerQatConfigPath = value;
            }
        }

        #region VisualComponents
        /// <summary>
        /// Stays null until the taskbar button created message arrives in WndProc, and stays null
        /// for good when taskbar support is off or the system check fails. WndProc checks for null
        /// before it dispatches.
        /// </summary>
        private ThumbButtonManager thumbButtonManager;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Created in the constructor after InitializeComponent. Every forwarding member uses it,
        /// and OnFormClosed disposes it.
        /// </summary>
        private StiDesignerControl designerControl;
        #endregion
        #region Methods
        /// <summary>
        /// These static methods need no designer instance; each calls the static method of the same
        /// name on StiDesignerControl.
        /// </summary>
        public static string GetDefaultDesignerConfigPath()
        {
            return StiDesignerControl.GetDefaultDesignerConfigPath();
        }

        public static string GetDefaultDockingPanelsConfigPath()
        {
            return StiDesignerControl.GetDefaultDockingPanelsConfigPath();
        }

        public static string GetDefaultRibbonDockingPanelsConfigPath()
        {
            return StiDesignerControl.GetDefaultRibbonDockingPanelsConfigPath();
        }

        public static string GetDefaultRibbonQatConfigPath()
        {
            return StiDesignerControl.GetDefaultRibbonQatConfigPath();
        }

        /// <summary>
        /// Returns the control's own collection of selected components.
        /// </summary>
        public Stimulsoft.Report.Components.StiComponentsCollection GetSelected()
        {
            return this.designerControl.GetSelected();
        }

        /// <summary>
        /// This overload adds to Form's Invalidate overloads. A StiComponent argument selects it,
        /// and the repaint request goes to the designer control, not to the form surface.
        /// </summary>
        public void Invalidate(Stimulsoft.Report.Components.StiComponent component)
        {
            designerControl.Invalidate(component);
        }

        /// <summary>
        /// Shows the designer without a modal loop, so the call returns at once and the caller
        /// keeps running while the designer is open.
        /// </summary>
        public void ShowDesigner()
        {
            this.Show();
        }

        /// <summary>
        /// The "as" cast turns any object that is not an IWin32Window into null, so such an
        /// argument is treated as if no owner had been given. No exception is thrown.
        /// </summary>
        public void ShowDesigner(object win32Window)
        {
            this.Show(win32Window as IWin32Window);
        }

        /// <summary>
        /// Runs a modal loop and returns only when the form closes. The DialogResult comes from
        /// that close.
        /// </summary>
        public DialogResult ShowDialogDesigner()
        {
            return this.ShowDialog();
        }

        public DialogResult ShowDialogDesigner(object win32Window)
        {
            return this.ShowDialog(win32Window as IWin32Window);
        }

        /// <summary>
        /// The base handler runs first so ClosedDesigner-style subscribers still see a live
        /// designer control; then the designer's configuration and the window state are saved and the control is disposed.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            // Configuration and window state are saved before Dispose, so both saving steps work
            // on a control that has not been disposed yet.
            designerControl?.SaveDesignerParam();
            // "DesignerWindow" is the same key the constructor passes to LoadStateForm, so the
            // bounds saved here are the ones restored the next time a designer opens.
            StiFormHelper.SaveStateForm(this, "DesignerWindow", true);
            designerControl?.Dispose();
        }

        /// <summary>
        /// Thumbnail buttons can only be added after the shell reports that the taskbar button
        /// exists, so the setup waits for that message instead of running in the constructor.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (StiOptions.Windows.Windows7TaskBarSupport && Windows7Taskbar.IsWindowsVistaOrGreater)
            {
                // Each time this message arrives, a new manager and three new buttons are created,
                // and the field then points at the latest manager.
                if (m.Msg == (int)Windows7Taskbar.TaskbarButtonCreatedMessage)
                {
                    // Reading Handle here is safe because a window message is only delivered to a
                    // window whose handle already exists.
                    IntPtr winWdw = this.Handle;
                    Windows7Taskbar.SetThumbnailTooltip(winWdw, "Stimulsoft Reports Designer");
                    thumbButtonManager = new ThumbButtonManager(winWdw);
                    // The menu text has its "&" mnemonic markers and any "..." suffix removed
                    // before it becomes the tooltip. For example, a text such as "&Open..."
                    // becomes "Open".
                    ThumbButton btnOpenReport = thumbButtonManager.CreateThumbButton(101, StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.IcoReportOpen.ico"), StiLocalization.Get("MainMenu", "menuFileReportOpen").Replace("&", "").Replace("...", ""));
                    // This handler is async and is not awaited by the button, so the open action
                    // may finish after Clicked has returned.
                    btnOpenReport.Clicked += async (s, eArgs) => 
                    {
                        await StiActions.MainMenu.InvokeReportOpenAsync(this.designerControl);
                    };

                    ThumbButton btnSaveReport = thumbButtonManager.CreateThumbButton(102, StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.IcoReportSave.ico"), StiLocalization.Get("MainMenu", "menuFileReportSave").Replace("&", ""));
                    // Saving is skipped when no report is loaded. Opening and creating a report
                    // need no report, so their handlers have no such check.
                    btnSaveReport.Clicked += (s, eArgs) =>
                    {
                        if (this.designerControl.Report != null)
                            StiActions.MainMenu.InvokeReportSave(this.designerControl);
                    };

                    // The ids 101, 102 and 103 tell the buttons apart inside the manager, so they
                    // must stay unique.
                    ThumbButton btnNewReport = thumbButtonManager.CreateThumbButton(103, StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.IcoCreate.ico"), StiLocalization.Get("Wizards", "title"));
                    btnNewReport.Clicked += (s, eArgs) =>
                    {
                        StiActions.MainMenu.InvokeReportNewBlank(this.designerControl);
                    };

                    // The buttons are added in the order new, open, save, which differs from the
                    // order in which they were created.
                    thumbButtonManager.AddThumbButtons(new ThumbButton[] { btnNewReport, btnOpenReport, btnSaveReport });
                }
                // Every later message, including the one that created the buttons, goes to the
                // manager so it can raise Clicked for thumbnail button presses.
                if (thumbButtonManager != null)
                    thumbButtonManager.DispatchMessage(ref m);
            }
            // The base form always handles the message as well, whether or not taskbar support is
            // active.
            base.WndProc(ref m);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Runs on every close attempt, before ClosedDesigner-related handling in OnFormClosed.
        /// </summary>
        private void StiDesigner_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The preview control is looked up on each close attempt. When there is no preview,
            // the null check lets the close go ahead.
            var previewControl = designerControl.Builder.GetPreviewControl();

            if (previewControl != null && previewControl.ViewerControl.BlockFormClose)
            {
                // The flag is cleared before the close is cancelled, so one close is blocked once.
                // The next close attempt passes unless the viewer sets the flag again.
                previewControl.ViewerControl.BlockFormClose = false;
                e.Cancel = true;
            }
        }
        #endregion

        #region IStiDesignerBase

        /// <summary>
        /// These explicit implementations are visible only through the interface, where they expose
        /// the Form's own base properties without changing them.
        /// </summary>
        bool IStiDesigner.ShowInTaskbar
        {
            get => base.ShowInTaskbar;
            set => base.ShowInTaskbar = value;
        }

        Form IStiDesigner.MdiParent
        {
            get => base.MdiParent;
            set => base.MdiParent = value;
        }

        bool IStiDesigner.TopLevel
        {
            get => base.TopLevel;
            set => base.TopLevel = value;
        }

        /// <summary>
        /// AddOwnedForm is reached through IStiDesignerBase and makes the given form owned by this
        /// window, using the Form base behaviour.
        /// </summary>
        void IStiDesignerBase.AddOwnedForm(Form form)
        {
            base.AddOwnedForm(form);
        }

        #endregion

        /// <summary>
        /// Runs once per application domain, before the first designer is built, and sets static
        /// font data on the combo box and font box types. Any other user of those types sees the
        /// same values.
        /// </summary>
        static StiDesigner()
        {
            ComboBoxEx.FontFamilies = StiFontCollection.GetFontFamilies();
            ComboBoxEx.FontCollection = StiFontCollection.Instance;
            // The provider passes every lookup to StiFontCollection.GetFontFamily with the third
            // argument fixed at true.
            ComboBoxEx.FontFamilyProvider = (fontName, fontStyle) => StiFontCollection.GetFontFamily(fontName, fontStyle, true);
            StiFontBox.FontFamilies = StiFontCollection.GetFontFamilies();
            StiFontBox.FontCollection = StiFontCollection.Instance;
        }

        /// <summary>
        /// The public constructors fill in defaults step by step: no report, then no cloudReport,
        /// then ribbon mode off. Only a subclass can turn ribbon mode on.
        /// </summary>
        public StiDesigner() : this(null)
        {
        }

        public StiDesigner(StiReport report) : this(report, null)
        {
        }

        public StiDesigner(StiReport report, string cloudReport) : this(report, cloudReport, false)
        {
        }

        /// <summary>
        /// With isRibbonGuiMode the designer control shows the ribbon (StiRibbonDesigner).
        /// </summary>
        protected StiDesigner(StiReport report, string cloudReport, bool isRibbonGuiMode)
        {
            // The font setup and double buffering come before InitializeComponent, so they are in
            // place before the form's size and layout are first set.
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            this.InitializeComponent();

            // Dock = Fill makes the control fill the client area at once, so the Size given here
            // is replaced by the docking layout.
            designerControl = new StiDesignerControl(report, cloudReport, isRibbonGuiMode)
            {
                Dock = DockStyle.Fill,
                Location = new Point(0, 0),
                Name = "designerControl",
                Size = new Size(603, 449),
                TabIndex = 0,
            };

            // The control is added to Controls after InitializeComponent has finished layout, so
            // it is the only child and fills the form.
            this.Controls.Add(this.designerControl);

            // This first setting from the shared options can be overridden below by the saved
            // state.
            this.WindowState = DesignerWindowState;
            // These locals hide the form's Location, Size and WindowState properties, so the uses
            // below refer to the loaded values, not to the form's.
            Point Location = Point.Empty;
            Size Size = new Size(664, 446);
            FormWindowState State = FormWindowState.Normal;
            // This replaces the 1200x600 minimum set in InitializeComponent with 664x446, the same
            // as the default size.
            this.MinimumSize = Size;
            // The three locals are passed by ref, so saved values may replace the defaults. If
            // they come back unchanged, the form opens normal at (0,0) with size 664x446.
            StiFormHelper.LoadStateForm(this, "DesignerWindow", ref Location, ref Size, ref State, true);
            // Manual start position stops Windows Forms from moving the form away from the bounds
            // applied below.
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = StiOptions.Designer.ShowDesignerInTaskbar;
            // A configured DesignerWindowSize takes priority over the saved size, but the saved
            // location is kept.
            if (StiOptions.Designer.DesignerWindowSize.HasValue) Size = StiOptions.Designer.DesignerWindowSize.Value;
            // The window is made Normal before the bounds are set, so the size and location apply
            // to the visible window and not to a maximized one.
            if (State == FormWindowState.Normal) this.WindowState = FormWindowState.Normal;
            base.SetBoundsCore(Location.X, Location.Y, Size.Width, Size.Height, BoundsSpecified.All);
            // Maximized is applied after SetBoundsCore, so the bounds just set remain as the
            // restore size. A saved Minimized state leaves WindowState as set from the options.
            if (State == FormWindowState.Maximized) this.WindowState = FormWindowState.Maximized;

            if (StiOptions.Designer.DesignerIcon != null)
                base.Icon = StiOptions.Designer.DesignerIcon;

            // The title is read once from the designer control here. Nothing in this form updates
            // it later.
            this.Text = designerControl.GetDesignerTitle();

            // The handler is attached last, after the control it reads through Builder has been
            // created.
            this.FormClosing += new FormClosingEventHandler(this.StiDesigner_FormClosing);
        }

        /// <summary>
        /// Only the components container is disposed here. The designer control is disposed in
        /// OnFormClosed, and the base call then disposes the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // StiDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 561);
            this.Icon = StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiDesigner.ico");
            this.MinimumSize = new System.Drawing.Size(1200, 600);
            this.Name = "StiDesigner";
            this.Text = "StiDesigner";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
