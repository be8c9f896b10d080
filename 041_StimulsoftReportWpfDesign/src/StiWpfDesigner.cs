/*
 * Implements the IStiDesigner members of the WPF designer window, and most of them forward to a
 * StiWpfDesignerControl. The constructor creates that control and puts it inside the ribbon window
 * border. The constructor also restores the window state and placement. When a welcome screen is
 * requested and no report is given, CheckStartScreenMode reads the saved start-screen setting. It
 * either assigns a blank report or dashboard, or lays a wizard start screen over gridContent. The
 * start screen's events then supply a report, a file path or a recent file and remove the overlay,
 * while its window buttons change this window's state.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.QuickButtons;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiWpfDesigner : RibbonWindow, IStiDesigner
    {
        #region IStiDesigner.Methods
        public void ShowDesigner()
        {
            this.ShowDesigner(null);
        }

        /// <summary>
        /// Only a WPF Window becomes the owner. Any other object passed in leaves Owner null
        /// because of the as cast.
        /// </summary>
        public void ShowDesigner(object win32Window)
        {
            this.Owner = win32Window as System.Windows.Window;
            this.Show();
        }

        public DialogResult ShowDialogDesigner()
        {
            return this.ShowDialogDesigner(null);
        }

        /// <summary>
        /// In page-designer mode the bool? returned by ShowDialog is ignored. The result comes from
        /// the control's messageBoxResult after the window closes: Yes maps to OK and anything else
        /// maps to Cancel.
        /// </summary>
        public DialogResult ShowDialogDesigner(object win32Window)
        {
            this.Owner = win32Window as System.Windows.Window;
            if (this.Report.IsPageDesigner)
            {
                base.ShowDialog();
                if (((StiWpfDesignerControl)this.DesignerControl).messageBoxResult == System.Windows.MessageBoxResult.Yes)
                {
                    return System.Windows.Forms.DialogResult.OK;
                }
                return System.Windows.Forms.DialogResult.Cancel;
            }
            // GetValueOrDefault turns a null dialog result into false, so both null and false give
            // Cancel.
            if (this.ShowDialog().GetValueOrDefault())
                return System.Windows.Forms.DialogResult.OK;
            else
                return System.Windows.Forms.DialogResult.Cancel;
        }

        public void Refresh()
        {

        }

        public void AddOwnedForm(Form ownedForm)
        {

        }
        #endregion

        #region IStiDesigner.Properties
        /// <summary>
        /// Gets or sets a value indicating whether the designer is shown in modal mode.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsModalMode
        {
            get
            {
                return this.designerControl.IsModalMode;
            }
            set
            {
                this.designerControl.IsModalMode = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiNodesMemory NodesMemory
        {
            get
            {
                return this.designerControl.NodesMemory;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UseAliases
        {
            get
            {
                return this.designerControl.UseAliases;
            }
            set
            {
                this.designerControl.UseAliases = value;
            }
        }

        /// <summary>
        /// The report is held by the designer control. Setting it here is the same as assigning
        /// designerControl.Report, which the start-screen handlers also do directly.
        /// </summary>
        [DefaultValue(null)]
        public StiReport Report
        {
            get
            {
                return this.designerControl.Report;
            }
            set
            {
                this.designerControl.Report = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Hashtable TextAliasesHash
        {
            get
            {
                return this.designerControl.TextAliasesHash;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiComponentsCollection ComponentsOnReport
        {
            get
            {
                return this.designerControl.ComponentsOnReport;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiComponentsCollection ComponentsOnPage
        {
            get
            {
                return this.designerControl.ComponentsOnPage;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiComponentsCollection SelectedTextComponentsOnPage
        {
            get
            {
                return this.designerControl.SelectedTextComponentsOnPage;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiComponentsCollection SelectedComponentsOnPage
        {
            get
            {
                return this.designerControl.SelectedComponentsOnPage;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReportNeverSaved
        {
            get
            {
                return this.designerControl.ReportNeverSaved;
            }
            set
            {
                this.designerControl.ReportNeverSaved = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReportItemKey
        {
            get
            {
                return this.designerControl.ReportItemKey;
            }
            set
            {
                this.designerControl.ReportItemKey = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReportFileName
        {
            get
            {
                return this.designerControl.ReportFileName;
            }
            set
            {
                this.designerControl.ReportFileName = value;
            }
        }


        /// <summary>
        /// Exposes the inner control as IStiDesignerBase. ShowDialogDesigner casts it back to
        /// StiWpfDesignerControl to read messageBoxResult.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IStiDesignerBase DesignerControl
        {
            get
            {
                return this.designerControl;
            }
        }

        #endregion

        #region IStiDesigner Members
        public void Invalidate(StiComponent component)
        {
        }

        public StiQuickButton[] GetQuickButtons(StiComponent component)
        {
            return this.designerControl.GetQuickButtons(component);
        }

        public void ShowReportCheckerError(StiReportCheckerErrorParameters parameters)
        {
            this.designerControl.ShowReportCheckerError(parameters);
        }

        /// <summary>
        /// Coordinate conversions are computed entirely by the designer control, and the window
        /// adds nothing.
        /// </summary>
        public double XToPage(int x)
        {
            return this.designerControl.XToPage(x);
        }

        public double YToPage(int y)
        {
            return this.designerControl.YToPage(y);
        }

        public void UndoRedoSave(string name)
        {
            this.designerControl.UndoRedoSave(name);
        }

        public void UndoRedoSave(string name, bool onlyCurrentPage)
        {
            this.designerControl.UndoRedoSave(name, onlyCurrentPage);
        }

        public StiComponentsCollection GetSelected()
        {
            return this.designerControl.GetSelected();
        }
        #endregion

        #region IStiDesigner.Properties
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDesignerInfo Info
        {
            get
            {
                return this.designerControl.Info;
            }
        }

        /// <summary>
        /// The getter always returns null and the setter discards its value.
        /// </summary>
        public Form MdiParent
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// TopLevel maps onto WPF Topmost, so setting it keeps the window above other windows.
        /// </summary>
        public bool TopLevel
        {
            get
            {
                return this.Topmost;
            }
            set
            {
                this.Topmost = value;
            }
        }

        /// <summary>
        /// Explicit implementation so that the interface property reaches Window.ShowInTaskbar
        /// through base.
        /// </summary>
        bool IStiDesigner.ShowInTaskbar
        {
            get
            {
                return base.ShowInTaskbar;
            }
            set
            {
                base.ShowInTaskbar = value;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Created once in the constructor. Nearly every IStiDesigner member here dereferences it,
        /// so those members rely on construction having finished.
        /// </summary>
        private StiWpfDesignerControl designerControl;
        /// <summary>
        /// Set only in the Welcome case of CheckStartScreenMode. The report, path and recent-file
        /// handlers remove it from gridContent.
        /// </summary>
        private System.Windows.Controls.Control controlStartScreen;
        #endregion

        #region Methods.Helpers.StartScreen
        /// <summary>
        /// Returns at once when there is no current account. The DesignerWpf/StartScreen setting,
        /// which defaults to Welcome, picks the mode. An unrecognised value matches no case, so
        /// nothing is loaded and no overlay is added.
        /// </summary>
        private void CheckStartScreenMode()
        {
            if (StiAccountSettings.CurrentAccount == null)
                return;

            string screenMode = StiSettings.GetStr("DesignerWpf", "StartScreen", "Welcome");

            switch (screenMode)
            {
                case "Welcome":
                    {
                        // When no start-screen control is returned, the designer shows no overlay.
                        IStiWizardStartScreenControl startScreenControl = StiWizardsCreater.GetWizardStartScreenControl(false, this.designerControl);
                        if (startScreenControl != null)
                        {
                            IStiWizardStartScreenControl wsc = startScreenControl;
                            System.Windows.Window windowDesigner = StiWindowHelper.FindWindow(this);
                            // The start screen receives the native handle of the enclosing window
                            // when one is found. Otherwise IntPtrParentControl is left unchanged.
                            if (windowDesigner != null)
                                wsc.IntPtrParentControl = new System.Windows.Interop.WindowInteropHelper(windowDesigner).Handle;

                            this.controlStartScreen = startScreenControl as System.Windows.Controls.Control;
                            // Spans three rows and three columns of gridContent. Because it is
                            // added last, WPF draws it above the children already in that grid.
                            System.Windows.Controls.Grid.SetRowSpan(this.controlStartScreen, 3);
                            System.Windows.Controls.Grid.SetColumnSpan(this.controlStartScreen, 3);
                            this.gridContent.Children.Add(this.controlStartScreen);
                            // The three content events below end by removing the overlay, while
                            // the three window-button events leave it in place.
                            wsc.ReportChanged += WizardStartScreenControl_ReportChanged;
                            wsc.ReportPathChanged += WizardStartScreenControl_ReportPathChanged;
                            wsc.RecentFileChanged += WizardStartScreenControl_RecentFileChanged;
                            wsc.ButtonCloseClick += WizardStartScreenControl_ButtonCloseClick;
                            wsc.ButtonMinimizeClick += WizardStartScreenControl_ButtonMinimizeClick;
                            wsc.ButtonMaximizeClick += WizardStartScreenControl_ButtonMaximizeClick;
                        }
                    }
                    break;

                case "BlankReport":
                    this.designerControl.Report = new StiReport();

                    break;

                case "BlankDashboard":
                    this.designerControl.Report = StiReport.CreateNewDashboard();

                    break;
            }
        }

        /// <summary>
        /// Toggles the window: a maximized window becomes Normal, and any other state becomes
        /// Maximized.
        /// </summary>
        private void WizardStartScreenControl_ButtonMaximizeClick(object sender, System.EventArgs e)
        {
            if (this.WindowState == System.Windows.WindowState.Maximized)
            {
                this.WindowState = System.Windows.WindowState.Normal;
            }
            else
            {
                this.WindowState = System.Windows.WindowState.Maximized;
            }
        }

        private void WizardStartScreenControl_ButtonMinimizeClick(object sender, System.EventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        private void WizardStartScreenControl_ButtonCloseClick(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The chosen report arrives as sender. A sender that is not a StiReport keeps the current
        /// report, but the overlay is still removed.
        /// </summary>
        private void WizardStartScreenControl_ReportChanged(object sender, System.EventArgs e)
        {
            StiReport report = sender as StiReport;
            if (report != null)
                this.designerControl.Report = report;

            this.gridContent.Children.Remove(this.controlStartScreen);
        }

        private void WizardStartScreenControl_ReportPathChanged(object sender, StiCreatedReportEventArgs args)
        {
            var reportPath = args.ReportPath;
            // Created from StiOptions.Engine.BaseReportType before the extension check. It serves
            // as the fallback report when OpenReport does not load the file.
            var baseReport = StiActivator.CreateObject(StiOptions.Engine.BaseReportType) as StiReport;

            // Only paths ending in .mrt, .mrz or .mrx try to open a file. The comparison is
            // case-sensitive, so Report.MRT does not match and only removes the overlay. Any other
            // path just removes the overlay.
            if (reportPath.EndsWith(".mrt", System.StringComparison.InvariantCulture) ||
                reportPath.EndsWith(".mrz", System.StringComparison.InvariantCulture) ||
                reportPath.EndsWith(".mrx", System.StringComparison.InvariantCulture))
            {
                // A missing file returns here, before the overlay is removed, so the start screen
                // stays visible.
                if (!System.IO.File.Exists(reportPath))
                {
                    return;
                }
                
                // Stays false when OpenReport throws. The exception is shown first, and then the
                // finally block falls back to the base report.
                bool reportOpened = false;
                try
                {
                    reportOpened = StiWpfReportOpenDialog.OpenReport(this.designerControl, reportPath);
                }
                catch (System.Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
                finally
                {
                    // When OpenReport did not load the file, baseReport is assigned (a report it
                    // loaded stays). The dictionary, the page build, the toolbox and the rulers
                    // are then refreshed, in that order, for the report now assigned.
                    if (baseReport != null && !reportOpened)
                    {
                        this.designerControl.Report = baseReport;
                        this.designerControl.Report.Dictionary.Connect();
                        this.designerControl.Builder.BuildReport();
                        this.designerControl.InvokeBuidingToolbox();
                        this.designerControl.Builder.InvalidateRulers();
                    }
                }

                // LoadedReportInDesigner is raised only for a file that was actually opened, never
                // for the fallback base report.
                if (reportOpened)
                    StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(this.designerControl);
            }

            this.gridContent.Children.Remove(this.controlStartScreen);
        }

        private void WizardStartScreenControl_RecentFileChanged(object sender, System.EventArgs e)
        {
            // The recent file arrives as sender. It is passed to InvokeRecentFile even when the
            // cast yields null.
            StiRecentFile file = sender as StiRecentFile;
            StiActions.MainMenu.InvokeRecentFile(this.designerControl, file);
            this.gridContent.Children.Remove(this.controlStartScreen);
        }
        #endregion

        #region Overrides
        protected override void OnStateChanged(EventArgs e)
        {
            // The base call raises StateChanged first, and the designer control is notified after
            // it.
            base.OnStateChanged(e);
            this.designerControl.OnWindowStateChanged();
        }
        #endregion

        #region Events
        private void ThisClosed(object sender, EventArgs e)
        {
            // The size 600 by 500 passed here is the same one the constructor passes to
            // LoadStateWindow.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(600, 500));
        }
        #endregion

        #region constructors
        /// <summary>
        /// Chains with a null report and no welcome screen, so this constructor opens the designer
        /// without a start screen.
        /// </summary>
        public StiWpfDesigner()
            : this(null)
        {
        }

        /// <summary>
        /// Passes false for showWelcomScreen, so CheckStartScreenMode runs only when the
        /// three-argument constructor is called with true.
        /// </summary>
        public StiWpfDesigner(StiReport report)
            : this(report, false)
        {
        }

        public StiWpfDesigner(StiReport report, bool showWelcomScreen)
        {
            this.InitializeComponent();

            // Maps the static Windows Forms FormWindowState onto the WPF WindowState. At most one
            // of the three checks matches.
            if (StiWpfDesigner.DesignerWindowState == System.Windows.Forms.FormWindowState.Maximized)
                this.WindowState = System.Windows.WindowState.Maximized;

            if (StiWpfDesigner.DesignerWindowState == System.Windows.Forms.FormWindowState.Minimized)
                this.WindowState = System.Windows.WindowState.Minimized;

            if (StiWpfDesigner.DesignerWindowState == System.Windows.Forms.FormWindowState.Normal)
                this.WindowState = System.Windows.WindowState.Normal;

            if (StiOptions.Designer.IsRightToLeft)
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;

            this.ShowInTaskbar = StiOptions.Designer.ShowDesignerInTaskbar;

            // Saved placement is loaded after the window state is set from DesignerWindowState.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(600, 500), true);

            this.designerControl = new StiWpfDesignerControl(report)
            {
                Name = "designerControl",
                TabIndex = 0
            };

            // The control is placed in the border before CheckStartScreenMode runs. That method
            // assigns designerControl.Report in its Blank cases and hands designerControl to the
            // wizard in the Welcome case.
            this.ribbonWindowBorder.Content = this.designerControl;
            // For example, new StiWpfDesigner(null, true) checks the start screen, while new
            // StiWpfDesigner(report, true) skips it because a report was given.
            if (showWelcomScreen && report == null)
                this.CheckStartScreenMode();

            // The title comes from StiOptions.Designer and is set last, after any start-screen
            // report has been assigned.
            this.ribbonWindowBorder.WindowTitle = StiOptions.Designer.GetDesignerTitle();
        }
        #endregion
    }
}
