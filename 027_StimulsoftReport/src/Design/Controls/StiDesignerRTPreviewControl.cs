/*
 * Shows a live preview of the report being edited inside the designer, with Refresh, Stop and Auto
 * Refresh controls below a viewer area. The viewer is created lazily on the first refresh. Each
 * refresh checks the report and renders either its compiled form or, in interpretation mode, a
 * fresh copy loaded from a saved stream, then hands the result to the viewer. Rendering runs on
 * the UI thread. Application.DoEvents calls let the status text repaint and let Stop be clicked
 * mid-render, while the designer's LockReportPreview flag keeps a second refresh from starting
 * meanwhile. Every refresh ends by clearing the designer report's compiled report and reconnecting
 * its dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Viewer.Design;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Win;

namespace Stimulsoft.Report.Design.Controls
{
	[ToolboxItem(false)]	
	public class StiDesignerRTPreviewControl : System.Windows.Forms.UserControl
	{
		#region Variables
        /// <summary>
        /// Null until the first refresh; CheckPreviewControl creates it and places it in panel2.
        /// </summary>
        public StiRTViewerWrapper ViewerControl;
		internal System.Windows.Forms.Panel pnPreviewInfo;
		internal Stimulsoft.Controls.Win.DotNetBar.ButtonX btRefresh;
		internal Stimulsoft.Controls.Win.DotNetBar.Controls.CheckBoxX cbAutoRefresh;
		private System.Windows.Forms.Panel panel1;
		internal Stimulsoft.Controls.Win.DotNetBar.ButtonX btStop;
		private System.Windows.Forms.StatusBar sbPreview;
		private System.Windows.Forms.StatusBarPanel sbpPageInfo;
		/// <summary>
		/// The interpretation-mode copy being rendered, kept so Stop can reach it; it is null
		/// whenever no such render is running.
		/// </summary>
		private StiReport renderingReport = null;
		#endregion

		#region Components
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Panel panel2;
		#endregion

        #region Properties
        private StiDesignerControl designer = null;
        #endregion

        #region Methods
        public StiDesignerRTPreviewControl(StiDesignerControl designer)
		{
			InitializeComponent();

			// In design mode the designer back-reference and localization are skipped.
			if (DesignMode) return;

            this.designer = designer;
            // Registers this control with the designer as its preview.
            this.designer.DesignerRTPreviewControl = this;

            this.Localize();

            // When the user has turned off visual styles, the buttons drop theme awareness and
            // fall back to the Office 2003 look.
            if (!System.Windows.Forms.VisualStyles.VisualStyleInformation.IsEnabledByUser)
            {
                this.btRefresh.ThemeAware = false;
                this.btRefresh.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2003;
                this.btStop.ThemeAware = false;
                this.btStop.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2003;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            this.sbpPageInfo.BeginInit();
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
            this.btRefresh.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Windows7;
            this.btRefresh.TabIndex = 8;
            this.btRefresh.Text = "Refresh";
            this.btRefresh.Click += new System.EventHandler(this.btRefresh_Click);
            // 
            // cbAutoRefresh
            // 
            // 
            // 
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
            this.btStop.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Windows7;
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
            this.sbpPageInfo.EndInit();
            this.ResumeLayout(false);
        }

        private void CheckPreviewControl()
        {
            // Created once; later calls reuse the same viewer.
            if (this.ViewerControl == null)
            {
                // The viewer starts with no report; btRefresh_Click assigns one after rendering.
                this.ViewerControl = new StiRTViewerWrapper(null, true);
                this.ViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.ViewerControl.Name = "ViewerControl";
                this.ViewerControl.Report = null;
                this.ViewerControl.RightToLeft = System.Windows.Forms.RightToLeft.No;
                this.ViewerControl.TabIndex = 1;
                panel2.Controls.Add(this.ViewerControl);
            }
        }

        public void Localize()
        {
            this.btStop.Text = StiLocalization.Get("PropertyMain", "Stop");
            this.btRefresh.Text = StiLocalization.Get("PropertyMain", "Refresh");
            this.cbAutoRefresh.Text = StiLocalization.Get("PropertyMain", "AutoRefresh");
        }

        public void DoRefresh()
        {
            // Runs the same path as a Refresh click, including the lock check, so it does nothing
            // while a refresh is already running.
            this.btRefresh_Click(this, EventArgs.Empty);
        }

        public void DoStop()
        {
            this.btStop_Click(this, EventArgs.Empty);
        }

        public void ApplyStyle(StiGlobalGuiStyle style)
        {
            this.pnPreviewInfo.BackColor = StiGuiHelper.GetControlColor(style);
        }

        /// <summary>
        /// Copies the report's status string to the page-info panel and pumps messages, so the text
        /// repaints and a Stop click is processed during the render.
        /// </summary>
        private void OnRendering(object sender, EventArgs e)
        {
            if (this.designer == null || this.designer.Report == null) return;

            // Reads the status from the compiled report when there is one, otherwise from the
            // designer's report.
            StiReport report = this.designer.Report.CompiledReport != null ? this.designer.Report.CompiledReport : this.designer.Report;

            this.sbpPageInfo.Text = report.StatusString;
            Application.DoEvents();
        }


        private void btStop_Click(object sender, System.EventArgs e)
        {
            // Both flags are set because the running render may be either the designer's report or
            // the separate interpretation copy.
            this.designer.Report.IsStopped = true;
            if (this.renderingReport != null) this.renderingReport.IsStopped = true;
        }

        internal void btRefresh_Click(object sender, System.EventArgs e)
        {
            // The viewer is created even when the lock causes an early return.
            this.CheckPreviewControl();
            if (this.designer.LockReportPreview) return;

            try
            {
                this.btStop.Enabled = true;
                this.btRefresh.Enabled = false;
                this.sbpPageInfo.Text = StiLocalization.Get("FormDesigner", "CompilingReport");

                // Pumps messages so the new button states and the compiling text appear before the
                // blocking work starts.
                Application.DoEvents();

                // Set only after the first DoEvents. From here on, a re-entrant Refresh returns at
                // the lock check above.
                designer.LockReportPreview = true;

                #region Render Report
                Refresh();

                this.designer.Report.ResetRenderedState();
                this.designer.InvokeClearingCompilerResults();
                this.designer.CheckHelper.BuildChecks(designer.Report);

                // With any check error, compiler results are shown and nothing is rendered, so the
                // viewer keeps its previous report.
                if (this.designer.CheckHelper.ErrorsCount > 0)
                {
                    this.designer.InvokeShowingCompilerResults(this.designer.Report.CompilerResults);
                }

                if (this.designer.CheckHelper.ErrorsCount == 0)
                {
                    // A compiled report is rendered directly. Otherwise rendering happens only in
                    // interpretation mode; in any other mode no preview is produced.
                    if (this.designer.Report.CompiledReport != null)
                    {
                        // The previous preview report is detached from the viewer and disposed
                        // before the new render.
                        this.ClearOldReportOnAutoRefresh(true);

                        this.designer.Report.CompiledReport.Rendering += this.OnRendering;
                        StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(this.designer);

                        this.designer.Report.Render(false);
                        if (this.designer.CheckHelper != null) this.designer.CheckHelper.BuildReportRenderingMessages(this.designer.Report);

                        ViewerControl.Report = this.designer.Report.CompiledReport;
                        ViewerControl.Refresh();

                        if (StiOptions.Engine.ShowReportRenderingMessages && designer != null) this.designer.InvokeShowingReportRenderingMessages();
                    }
                    else if (this.designer.Report.CalculationMode == StiCalculationMode.Interpretation)
                    {
                        this.ClearOldReportOnAutoRefresh(true);

                        // The edited report is copied by saving it to a memory stream and loading
                        // it into a new StiReport. The copy is then given the designer report's
                        // data store, so the render runs on a separate report object.
                        System.IO.MemoryStream stream = new System.IO.MemoryStream();
                        this.designer.Report.Save(stream);
                        stream.Seek(0, System.IO.SeekOrigin.Begin);

                        StiReport report = new StiReport();
                        report.Load(stream);
                        report.RegData(this.designer.Report.DataStore);

                        report.Rendering += this.OnRendering;
                        this.renderingReport = report;
                        StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(this.designer);

                        report.Render(false);
                        if (this.designer.CheckHelper != null) this.designer.CheckHelper.BuildReportRenderingMessages(this.designer.Report);

                        ViewerControl.Report = report;
                        ViewerControl.Refresh();

                        if (StiOptions.Engine.ShowReportRenderingMessages && designer != null) this.designer.InvokeShowingReportRenderingMessages();
                    }
                }

                if (this.designer.CheckHelper.IsMessagesPresent) this.designer.InvokeShowingReportCheckerResults(new Stimulsoft.Report.Design.Components.StiCheckStatusEventArgs(this.designer.CheckHelper.ErrorsCount, this.designer.CheckHelper.WarningsCount, this.designer.CheckHelper.InformationMessagesCount, this.designer.CheckHelper.ReportRenderingMessagesCount));
                #endregion
            }
            catch (Exception exception)
            {
                // Errors are logged and shown to the user, and the finally block still runs its
                // cleanup.
                Stimulsoft.Base.StiLogService.Write(typeof(IStiDesignerBase), exception);
                Base.StiExceptionProvider.Show(exception);
            }
            finally 
            {
                // This cleanup runs on every path. It disconnects the compiled report's
                // dictionary, reconnects the designer report's dictionary and drops the compiled
                // report reference, so no refresh inherits a compiled report from the last one.
                // The viewer keeps its own reference to the rendered report.
                if (this.designer.Report.CompiledReport != null)
                    this.designer.Report.CompiledReport.Dictionary.Disconnect();

                this.designer.Report.Dictionary.Connect(false);
                this.designer.Report.CompiledReport = null;
                this.renderingReport = null;
				this.sbpPageInfo.Text = "";

                // Unlocks and restores the buttons so the next Refresh can run.
                designer.LockReportPreview = false;
                this.btStop.Enabled = false;
                this.btRefresh.Enabled = true;
            }
        }

        private void cbAutoRefresh_CheckedChanged(object sender, System.EventArgs e)
        {
            // Reloads the stored settings before changing this one key and saving them back, so
            // the choice persists for later sessions.
            StiSettings.Load();
            StiSettings.Set("StiDesigner", "AutoRefreshPreview", this.cbAutoRefresh.Checked);
            StiSettings.Save();
        }

        /// <summary>
        /// Detaches and disposes the viewer's current report when force is true or the stored
        /// AutoRefreshPreview setting is on. For example, force false with the setting false leaves
        /// the old report shown. btRefresh_Click always passes true.
        /// </summary>
        internal void ClearOldReportOnAutoRefresh(bool force)
        {
            if (this.ViewerControl == null || this.ViewerControl.Report == null) return;
            bool AutoRefreshPreview = false;

            if (!force)
            {
                StiSettings.Load();
                // The check box state is the default when the setting has never been stored.
                AutoRefreshPreview = StiSettings.GetBool("StiDesigner", "AutoRefreshPreview", this.cbAutoRefresh.Checked);
                StiSettings.Save();
            }
            
            if (force || AutoRefreshPreview)
            {
                var report = this.ViewerControl.Report;
                this.ViewerControl.Report = null;
                report.Dispose();
                report = null;

                // Collects, waits for finalizers, then collects again, so objects released by
                // finalizers are also reclaimed right after the disposed report is dropped.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }

        #endregion
    }
}
