/*
 * Shows a live preview of the designer's report inside the designer. A bottom strip holds a
 * page-status bar, Stop and Refresh buttons and an auto-refresh checkbox, and a fill panel
 * receives a viewer wrapper the first time a refresh runs. Refresh runs the report checks, then
 * renders either the compiled report or, in interpretation mode, a copy reloaded from a memory
 * stream, and hands the result to the viewer. The designer's LockReportPreview flag blocks
 * overlapping refreshes and is released in the finally block, which also reconnects the designer's
 * dictionary and drops the compiled report. Rendering progress reaches the status bar through
 * OnRendering, and Stop flags whichever report is rendering.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Viewer.Design;
using Stimulsoft.Report.Export;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Win;


namespace Stimulsoft.Report.Design.Controls
{
	[ToolboxItem(false)]
	public class StiDesignerSLPreviewControl : System.Windows.Forms.UserControl
	{
		#region Fields
        /// <summary>
        /// Null until CheckPreviewControl creates it on the first refresh, so other members must
        /// test it before use, as ClearOldReportOnAutoRefresh does.
        /// </summary>
        public Viewer.Design.StiSLViewerWrapper ViewerControl;
        internal System.Windows.Forms.Panel pnPreviewInfo;
		internal Stimulsoft.Controls.Win.DotNetBar.ButtonX btRefresh;
        internal Stimulsoft.Controls.Win.DotNetBar.Controls.CheckBoxX cbAutoRefresh;
		private System.Windows.Forms.Panel panel1;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonX btStop;
		private System.Windows.Forms.StatusBar sbPreview;
		private System.Windows.Forms.StatusBarPanel sbpPageInfo;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Panel panel2;
        private StiDesignerControl designer;
        /// <summary>
        /// Holds the interpretation-mode copy only while it renders, so that Stop can reach it. The
        /// finally block of the refresh sets it back to null.
        /// </summary>
        private StiReport previewReport;
		#endregion

		/// <summary>
		/// Registers itself on the designer so the designer can reach this preview. In design mode
		/// it returns early, leaving designer null and skipping localization and the style changes.
		/// </summary>
		public StiDesignerSLPreviewControl(StiDesignerControl designer)
		{
			InitializeComponent();
            if (this.DesignMode) return;
            this.designer = designer;
            designer.DesignerSLPreviewControl = this;
            this.Localize();

            // When the user has visual styles turned off, both buttons stop drawing with the theme
            // and switch to the Office2000 look.
            if (!System.Windows.Forms.VisualStyles.VisualStyleInformation.IsEnabledByUser)
            {
                this.btRefresh.ThemeAware = false;
                this.btRefresh.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2000;

                this.btStop.ThemeAware = false;
                this.btStop.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2000;
            }
		}

		#region Methods
		/// <summary>
		/// Only the component container is disposed here. The viewer is a child of panel2, and
		/// child controls are disposed through the base Control.Dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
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
            this.pnPreviewInfo = new System.Windows.Forms.Panel();
            this.btRefresh = new Stimulsoft.Controls.Win.DotNetBar.ButtonX();
            this.cbAutoRefresh = new Stimulsoft.Controls.Win.DotNetBar.Controls.CheckBoxX();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btStop = new Stimulsoft.Controls.Win.DotNetBar.ButtonX();
            this.sbPreview = new System.Windows.Forms.StatusBar();
            this.sbpPageInfo = new System.Windows.Forms.StatusBarPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnPreviewInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sbpPageInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // pnPreviewInfo
            // 
            this.pnPreviewInfo.Controls.Add(this.btRefresh);
            this.pnPreviewInfo.Controls.Add(this.cbAutoRefresh);
            this.pnPreviewInfo.Controls.Add(this.panel1);
            this.pnPreviewInfo.Controls.Add(this.btStop);
            this.pnPreviewInfo.Controls.Add(this.sbPreview);
            this.pnPreviewInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnPreviewInfo.Location = new System.Drawing.Point(0, 536);
            this.pnPreviewInfo.Name = "pnPreviewInfo";
            this.pnPreviewInfo.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.pnPreviewInfo.Size = new System.Drawing.Size(680, 24);
            this.pnPreviewInfo.TabIndex = 8;
            // 
            // btRefresh
            // 
            this.btRefresh.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btRefresh.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.Flat;
            this.btRefresh.Dock = System.Windows.Forms.DockStyle.Left;
            this.btRefresh.Location = new System.Drawing.Point(256, 2);
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.Size = new System.Drawing.Size(96, 20);
            this.btRefresh.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.VS2005;
            this.btRefresh.TabIndex = 8;
            this.btRefresh.Text = "Refresh";
            this.btRefresh.Click += new System.EventHandler(this.btRefresh_Click);
            // 
            // cbAutoRefresh
            // 
            this.cbAutoRefresh.BackgroundStyle.Class = "";
            this.cbAutoRefresh.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.cbAutoRefresh.Checked = true;
            this.cbAutoRefresh.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoRefresh.CheckValue = "Y";
            this.cbAutoRefresh.Location = new System.Drawing.Point(360, 4);
            this.cbAutoRefresh.Name = "cbAutoRefresh";
            this.cbAutoRefresh.Size = new System.Drawing.Size(224, 16);
            this.cbAutoRefresh.TabIndex = 7;
            this.cbAutoRefresh.Text = "Auto Refresh";
            this.cbAutoRefresh.CheckedChanged += new System.EventHandler(this.cbAutoRefresh_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(248, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(8, 20);
            this.panel1.TabIndex = 9;
            // 
            // btStop
            // 
            this.btStop.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btStop.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.Flat;
            this.btStop.Dock = System.Windows.Forms.DockStyle.Left;
            this.btStop.Enabled = false;
            this.btStop.Location = new System.Drawing.Point(152, 2);
            this.btStop.Name = "btStop";
            this.btStop.Size = new System.Drawing.Size(96, 20);
            this.btStop.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.VS2005;
            this.btStop.TabIndex = 6;
            this.btStop.Text = "Stop";
            this.btStop.Click += new System.EventHandler(this.btStop_Click);
            // 
            // sbPreview
            // 
            this.sbPreview.Dock = System.Windows.Forms.DockStyle.Left;
            this.sbPreview.Location = new System.Drawing.Point(0, 2);
            this.sbPreview.Name = "sbPreview";
            this.sbPreview.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.sbpPageInfo});
            this.sbPreview.ShowPanels = true;
            this.sbPreview.Size = new System.Drawing.Size(152, 20);
            this.sbPreview.SizingGrip = false;
            this.sbPreview.TabIndex = 0;
            // 
            // sbpPageInfo
            // 
            this.sbpPageInfo.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.sbpPageInfo.Name = "sbpPageInfo";
            this.sbpPageInfo.Width = 150;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(680, 536);
            this.panel2.TabIndex = 9;
            // 
            // StiDesignerSLPreviewControl
            // 
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnPreviewInfo);
            this.Name = "StiDesignerSLPreviewControl";
            this.Size = new System.Drawing.Size(680, 560);
            this.pnPreviewInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sbpPageInfo)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Creates the viewer only once, passing true for removeShortcuts, and docks it to fill
        /// panel2.
        /// </summary>
        private void CheckPreviewControl()
        {
            if (this.ViewerControl == null)
            {
                this.ViewerControl = new StiSLViewerWrapper(null, true);
                this.ViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.ViewerControl.Name = "ViewerControl";
                this.ViewerControl.Report = null;
                this.ViewerControl.RightToLeft = System.Windows.Forms.RightToLeft.No;
                this.ViewerControl.TabIndex = 1;
                this.panel2.Controls.Add(this.ViewerControl);
            }
        }

        public void Localize()
        {
            this.btStop.Text = StiLocalization.Get("PropertyMain", "Stop");
            this.btRefresh.Text = StiLocalization.Get("PropertyMain", "Refresh");
            this.cbAutoRefresh.Text = StiLocalization.Get("PropertyMain", "AutoRefresh");
        }

        /// <summary>
        /// Goes through the same path as a click on Refresh, so the lock and the button states
        /// apply in the same way.
        /// </summary>
        public void DoRefresh()
        {
            btRefresh_Click(this, EventArgs.Empty);
        }

        public void DoStop()
        {
            btStop_Click(this, EventArgs.Empty);
        }

        public void ApplyStyle(StiGlobalGuiStyle style)
        {
            this.pnPreviewInfo.BackColor = StiGuiHelper.GetControlColor(style);
        }

        #region Event handlers
        /// <summary>
        /// Handler for the report's Rendering event. It shows the StatusString of the compiled
        /// report if there is one, otherwise that of the source report. DoEvents repaints the
        /// status bar and lets a Stop click be handled while rendering runs.
        /// </summary>
        private void OnRendering(object sender, EventArgs e)
        {
            if (designer == null || designer.Report == null)
                return;

            StiReport report = designer.Report.CompiledReport != null ? designer.Report.CompiledReport : designer.Report;
            this.sbpPageInfo.Text = report.StatusString;
            Application.DoEvents();
        }

        private void btStop_Click(object sender, EventArgs e)
        {
            // The designer's report is always flagged. previewReport is non-null only while an
            // interpretation-mode copy renders.
            designer.Report.IsStopped = true;
            if (previewReport != null)
                previewReport.IsStopped = true;
        }

        internal void btRefresh_Click(object sender, EventArgs e)
        {
            CheckPreviewControl();

            // When a preview is already locked, a refresh only ensures the viewer exists and
            // returns without rendering.
            if (!designer.LockReportPreview)
            {
            try
            {
                // While a render runs, Stop is enabled and Refresh disabled. The finally block
                // restores both.
                this.btStop.Enabled = true;
                this.btRefresh.Enabled = false;

                this.sbpPageInfo.Text = StiLocalization.Get("FormDesigner", "CompilingReport");
                Application.DoEvents();

                // The lock is taken before any compile or render step, so a re-entrant DoRefresh
                // fired during DoEvents is ignored.
                designer.LockReportPreview = true;
                this.Refresh();
                designer.Report.ResetRenderedState();

                designer.InvokeClearingCompilerResults();
                // BuildChecks fills ErrorsCount. Any error shows the compiler results and skips
                // rendering entirely.
                designer.CheckHelper.BuildChecks(designer.Report);

                if (designer.CheckHelper.ErrorsCount > 0)
                {
                    designer.InvokeShowingCompilerResults(designer.Report.CompilerResults);
                }

                if (designer.CheckHelper.ErrorsCount == 0)
                {
                    if (designer.Report.CompiledReport != null)
                    {
                        // Force-disposes the report the viewer held before, then hooks progress
                        // reporting onto the compiled report ahead of Render.
                        ClearOldReportOnAutoRefresh(true);
                        designer.Report.CompiledReport.Rendering += new EventHandler(OnRendering);

                        StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(designer);

                        designer.Report.Render(false);
                        
                        if (designer.CheckHelper != null)
                            designer.CheckHelper.BuildReportRenderingMessages(designer.Report);

                        // The viewer keeps its own reference to the compiled report, so it still
                        // displays after the finally block sets designer.Report.CompiledReport to
                        // null.
                        this.ViewerControl.Report = designer.Report.CompiledReport;
                        this.ViewerControl.Refresh();

                        if (StiOptions.Engine.ShowReportRenderingMessages && designer != null)
                            designer.InvokeShowingReportRenderingMessages();
                    }
                    #region designer.LocateReportInMemoryStream
                    else if (designer.Report.CalculationMode == StiCalculationMode.Interpretation)
                    {
                        // Without a compiled report in interpretation mode, the report is saved
                        // and reloaded into a fresh StiReport that uses the designer's data store.
                        // Rendering then never touches the designer's own instance. If neither
                        // branch applies, nothing is rendered, but checker messages are still
                        // shown.
                        ClearOldReportOnAutoRefresh(true);

                        var memory = new MemoryStream();
                        designer.Report.Save(memory);
                        // Save leaves the stream at its end, so the position is rewound to the
                        // start before Load reads it.
                        memory.Seek(0, SeekOrigin.Begin);
                        var reportForPreview = new StiReport();
                        reportForPreview.Load(memory);
                        reportForPreview.RegData(designer.Report.DataStore);
                        reportForPreview.Rendering += new EventHandler(OnRendering);
                        previewReport = reportForPreview;

                        StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(designer);

                        reportForPreview.Render(false);

                        if (designer.CheckHelper != null)
                            designer.CheckHelper.BuildReportRenderingMessages(designer.Report);

                        this.ViewerControl.Report = reportForPreview;
                        this.ViewerControl.Refresh();

                        if (StiOptions.Engine.ShowReportRenderingMessages && designer != null)
                            designer.InvokeShowingReportRenderingMessages();

                    }
                    #endregion
                }

                // Reports the error, warning, information and rendering-message counts together
                // whenever the checker holds any message.
                if (designer.CheckHelper.IsMessagesPresent)
                {
                    designer.InvokeShowingReportCheckerResults(new Stimulsoft.Report.Design.Components.StiCheckStatusEventArgs(designer.CheckHelper.ErrorsCount, designer.CheckHelper.WarningsCount, designer.CheckHelper.InformationMessagesCount, designer.CheckHelper.ReportRenderingMessagesCount));
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and shown to the user, and the finally block still runs to
                // unlock the preview.
                StiLogService.Write(typeof(IStiDesignerBase), ex);
                StiExceptionProvider.Show(ex);
            }
            finally
            {
                // Runs whether rendering succeeded or threw. The compiled report's dictionary is
                // disconnected before the designer's own dictionary is reconnected, and the
                // compiled report is dropped so the next refresh compiles again.
                if (designer.Report.CompiledReport != null)
                {
                    designer.Report.CompiledReport.Dictionary.Disconnect();
                }

                designer.Report.Dictionary.Connect(false);
                designer.Report.CompiledReport = null;
                this.sbpPageInfo.Text = "";
                previewReport = null;
                designer.LockReportPreview = false;
                this.btStop.Enabled = false;
                this.btRefresh.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Persists the checkbox state under StiDesigner/AutoRefreshPreview. Settings are loaded
        /// first so that the save writes the stored values together with this one.
        /// </summary>
        private void cbAutoRefresh_CheckedChanged(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set("StiDesigner", "AutoRefreshPreview", cbAutoRefresh.Checked);
            StiSettings.Save();
        }

        /// <summary>
        /// With force, the viewer's report is always cleared. Without it, the report is cleared
        /// only when the stored AutoRefreshPreview setting is true, and that setting falls back to
        /// the checkbox when it is unset. Nothing happens if there is no viewer or no report.
        /// </summary>
        internal void ClearOldReportOnAutoRefresh(bool force)
        {
            if (this.ViewerControl == null || this.ViewerControl.Report == null)
                return;

            bool autoRefresh = false;

            if (!force)
            {
                StiSettings.Load();
                autoRefresh = StiSettings.GetBool("StiDesigner", "AutoRefreshPreview", cbAutoRefresh.Checked);
                StiSettings.Save();
            }

            if (force || autoRefresh)
            {
                // The report is detached from the viewer before it is disposed, so the viewer
                // never holds a disposed report.
                StiReport oldReport = this.ViewerControl.Report;
                this.ViewerControl.Report = null;
                oldReport.Dispose();
                oldReport = null;
                // Collects, waits for finalizers, and collects again so that objects released by
                // finalizers are reclaimed as well.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }
        #endregion
        #endregion
	}
}
