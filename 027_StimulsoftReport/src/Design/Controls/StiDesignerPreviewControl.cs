/*
 * A designer tab that renders the edited report and shows it in an embedded viewer wrapper.
 * ButtonRefresh_Click is the main path: it locks the preview, runs the report checks, then takes
 * one of three ways. A page-designer report is copied and its first page shown unrendered; a
 * compiled report is rendered; otherwise, in interpretation mode, a copy is rendered. Render
 * events toggle StateRender, which raises StateRenderChanged, and Report_Rendering publishes
 * status text in TextInfo. The shared finally block reconnects the designer's dictionary, clears
 * CompiledReport and releases the lock, and ClearOldReport disposes the previous preview before
 * each render.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Viewer.Design;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiDesignerPreviewControl : System.Windows.Forms.UserControl
    {
        #region Fields
        /// <summary>
        /// Disposed in Dispose when set.
        /// </summary>
        private IContainer components;
        #endregion

        #region Events
        /// <summary>
        /// Raised on every assignment to StateRender, including when the value does not change.
        /// </summary>
        internal event System.EventHandler StateRenderChanged;
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiDesignerControl Designer { get; set; }

        /// <summary>
        /// Status text: the compiling message, then the report's status string during rendering,
        /// and empty once the refresh ends.
        /// </summary>
        internal string TextInfo { get; private set; }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Stimulsoft.Report.Viewer.Design.StiWinViewerWrapper ViewerControl { get; set; }

        private bool stateRender;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool StateRender
        {
            get
            {
                return this.stateRender;
            }
            set
            {
                // No equality check, so setting the same value still fires StateRenderChanged.
                this.stateRender = value;
                this.InvokeStateRenderChanged();
            }
        }
        #endregion

        #region Constructors
        public StiDesignerPreviewControl(StiDesignerControl designer)
        {
            this.Designer = designer;

            // Created without a report and sharing the designer's ribbon; the open button stays
            // locked until a rendered report is loaded.
            this.ViewerControl = new Viewer.Design.StiWinViewerWrapper((StiReport)null, true, true)
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                Location = new System.Drawing.Point(0, 0),
                Name = "ViewerControl",
                Report = null,
                RightToLeft = System.Windows.Forms.RightToLeft.No,
                ShowCloseButton = false,
                Size = new System.Drawing.Size(680, 536),
                TabIndex = 1,
                RibbonControl = designer.RibbonControl
            };
            this.ViewerControl.LockButtonOpen(true);

            this.Controls.Add(this.ViewerControl);

            InitializeComponent();

            // Registers this control on the designer; localization is skipped while hosted in the
            // Windows Forms designer.
            designer.DesignerPreviewControl = this;
            this.ViewerControl.IgnoreEscapeKey = true;

            if (!this.DesignMode)
                Localize();
        }
        #endregion

        #region Methods.Overrided
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "StiDesignerPreviewControl";
            this.Size = new System.Drawing.Size(680, 560);
            this.ResumeLayout(false);
        }

        public void Localize()
        {
            if (!this.DesignMode)
            {
                this.ViewerControl?.Localize();
            }
        }

        public void DoRefresh()
        {
            // Both helpers reuse the button handlers with this control as sender.
            this.ButtonRefresh_Click(this, System.EventArgs.Empty);
        }

        public void DoStop()
        {
            this.ButtonStop_Click(this, System.EventArgs.Empty);
        }

        public void ApplyStyle()
        {
            this.ViewerControl.ApplyStyle();
        }

        internal void ClearOldReport()
        {
            if (this.ViewerControl == null || this.ViewerControl.Report == null)
                return;

            var report = this.ViewerControl.Report;
            // The report is detached from the viewer before it is disposed, so the viewer never
            // holds a disposed report.
            this.ViewerControl.Report = null;
            report.Dispose();

            // Objects freed by finalizers during the optional wait become collectable in the
            // second Collect.
            System.GC.Collect();

            if (StiOptions.Engine.AllowWaitForPendingFinalizers)
                System.GC.WaitForPendingFinalizers();

            System.GC.Collect();
        }

        internal void RecalcLayout()
        {
            // Sits below the ribbon: designer bounds (0,0,800,600) with a 120-pixel ribbon give
            // (0,120,800,480).
            this.SetBounds(this.Designer.Bounds.X,
                this.Designer.Bounds.Y + this.Designer.RibbonControl.Height,
                this.Designer.Bounds.Width,
                this.Designer.Bounds.Height - this.Designer.RibbonControl.Height);
        }
        #endregion

        #region Methods.eventHandler
        private void Report_Rendering(object sender, System.EventArgs e)
        {
            if (this.Designer == null || this.Designer.Report == null)
                return;

            // Takes the status from the compiled report when one exists, otherwise from the
            // designer's report.
            var rep = this.Designer.Report.CompiledReport ?? this.Designer.Report;
            this.TextInfo = rep.StatusString;
            // Pumping messages lets the status and the Stop button respond while a render is in
            // progress.
            System.Windows.Forms.Application.DoEvents();
        }

        private void ButtonStop_Click(object sender, System.EventArgs e)
        {
            // Can run during a render because Report_Rendering calls DoEvents.
            this.Designer.Report.IsStopped = true;
        }

        internal void ButtonRefresh_Click(object sender, System.EventArgs e)
        {
            // LockReportPreview is set below before any DoEvents, so a refresh re-entered through
            // pumped messages returns here.
            if (this.Designer.LockReportPreview || this.Designer.Report == null)
                return;

            try
            {
                this.ViewerControl.LockButtonOpen(true);
                this.ViewerControl.UpdateControlsState();

                this.TextInfo = StiLocalization.Get("FormDesigner", "CompilingReport");
                // DoEvents and Refresh make the compiling text and button states visible before
                // the long work starts.
                System.Windows.Forms.Application.DoEvents();
                this.Designer.LockReportPreview = true;
                this.Refresh();

                Designer.Report.ResetRenderedState();
                Designer.InvokeClearingCompilerResults();
                Designer.CheckHelper.BuildChecks(this.Designer.Report, true);

                // Errors are shown first, but only the compiled and interpreted render paths are
                // skipped when errors exist.
                if (this.Designer.CheckHelper.ErrorsCount > 0)
                    this.Designer.InvokeShowingCompilerResults(Designer.Report.CompilerResults);

                if (this.Designer.Report.IsPageDesigner)
                {
                    // The page-designer path renders nothing: a copy gets a clone of the first
                    // design page as its only rendered page.
                    ClearOldReport();
                    var report = StiReportCopyHelper.Copy(this.Designer.Report);
                    report.RenderedPages.Clear();
                    report.RenderedPages.Add(this.Designer.Report.Pages[0].Clone() as Stimulsoft.Report.Components.StiPage);
                    this.ViewerControl.Report = report;
                    this.ViewerControl.LoadConfig();
                    this.ViewerControl.Refresh();
                }

                else if (this.Designer.CheckHelper.ErrorsCount == 0)
                {
                    if (this.Designer.Report.CompiledReport != null)
                    {
                        ClearOldReport();

                        StiVariableHelper.ClearVariableLabels(this.Designer.Report);

                        // Kept in a local so the finally block unsubscribes from the same object
                        // even after CompiledReport is cleared.
                        var compiledReport = this.Designer.Report.CompiledReport;

                        try
                        {
                            this.Designer.Report.CompiledReport.BeginRender += CompiledReport_BeginRender;
                            this.Designer.Report.CompiledReport.EndRender += this.CompiledReport_EndRender;
                            this.Designer.Report.CompiledReport.Rendering += this.Report_Rendering;

                            StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(this.Designer);

                            // Re-checked because the global event and the render, which pumps
                            // messages, run other code; returning still passes through both
                            // finally blocks.
                            if (this.Designer?.Report == null)
                                return;

                            this.Designer.Report.Render(false);

                            if (this.Designer?.Report == null)
                                return;

                            // add report rendering messages to error list
                            Designer?.CheckHelper?.BuildReportRenderingMessages(this.Designer.Report);

                            this.ViewerControl.Report = this.Designer.Report.CompiledReport;
                            // Saved and restored around LoadConfig.
                            var bookmarksButtonChecked = this.ViewerControl.BookmarksButtonChecked;
                            this.ViewerControl.LoadConfig();
                            this.ViewerControl.BookmarksButtonChecked = bookmarksButtonChecked;
                            this.ViewerControl.LockButtonOpen(false);
                            this.ViewerControl.Refresh();

                            if (StiOptions.Engine.ShowReportRenderingMessages && Designer != null)
                                Designer.InvokeShowingReportRenderingMessages();
                        }
                        catch (System.Exception ex)
                        {
                            StiExceptionProvider.Show(ex, false, Designer?.FindForm());
                        }
                        finally
                        {
                            if (compiledReport != null)
                            {
                                compiledReport.BeginRender -= CompiledReport_BeginRender;
                                compiledReport.EndRender -= this.CompiledReport_EndRender;
                                compiledReport.Rendering -= this.Report_Rendering;
                            }
                        }
                    }

                    else if (this.Designer.Report.CalculationMode == StiCalculationMode.Interpretation ||
                        StiOptions.Engine.ForceInterpretationMode)
                    {
                        ClearOldReport();

                        // In interpretation mode a copy is rendered, and it sits in CompiledReport
                        // only for the duration of Render.
                        var report = StiReportCopyHelper.Copy(this.Designer.Report);

                        StiVariableHelper.ClearVariableLabels(report);

                        var compiledType = Guid.NewGuid().ToString();

                        try
                        {
                            report.BeginRender += CompiledReport_BeginRender;
                            report.EndRender += this.CompiledReport_EndRender;
                            report.Rendering += this.Report_Rendering;

                            StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(this.Designer);

                            this.Designer.Report.CompiledReport = report;
                            report.Progress = Designer.Report.Progress;
                            report.Render(false);
                            this.Designer.Report.CompiledReport = null;

                            // add report rendering messages to error list
                            Designer.CheckHelper?.BuildReportRenderingMessages(report);

                            this.ViewerControl.Report = report;
                            this.ViewerControl.LoadConfig();
                            this.ViewerControl.Refresh();

                            // Compiler errors raised while interpreting are copied back to the
                            // designer report and the checks are rebuilt from them.
                            if (report?.CompilerResults?.Errors != null && report.CompilerResults.Errors.Count > 0)
                            {
                                this.Designer.Report.CompilerResults = report.CompilerResults;
                                Designer.CheckHelper.BuildChecks(this.Designer.Report, false);

                                if (Designer.CheckHelper.ErrorsCount > 0)
                                    Designer.InvokeShowingCompilerResults(Designer.Report.CompilerResults);
                            }

                            if (StiOptions.Engine.ShowReportRenderingMessages)
                                Designer?.InvokeShowingReportRenderingMessages();
                        }
                        catch (System.Exception ex)
                        {
                            StiExceptionProvider.Show(ex, false, Designer?.FindForm());
                        }
                        finally
                        {
                            report.BeginRender -= CompiledReport_BeginRender;
                            report.EndRender -= this.CompiledReport_EndRender;
                            report.Rendering -= this.Report_Rendering;
                        }
                    }
                }

                // Any checker messages switch the designer into preview mode and pass it the
                // error, warning, information and rendering-message counts.
                if (Designer.CheckHelper.IsMessagesPresent)
                {
                    Designer.IsReportPreviewMode = true;
                    var args = new Components.StiCheckStatusEventArgs(
                        Designer.CheckHelper.ErrorsCount,
                        Designer.CheckHelper.WarningsCount,
                        Designer.CheckHelper.InformationMessagesCount,
                        Designer.CheckHelper.ReportRenderingMessagesCount);

                    Designer.InvokeShowingReportCheckerResults(args);
                }
                else
                    Designer.InvokeClearingReportCheckerResults();

                Designer.UpdateCheckHelperButton();
            }
            catch (System.Exception ex)
            {
                StiLogService.Write(typeof(IStiDesignerBase), ex);
                StiExceptionProvider.Show(ex);
            }
            finally
            {
                // Runs on every path: it disconnects the compiled dictionary, reconnects the
                // designer's own, and clears CompiledReport so the next refresh starts fresh.
                if (this.Designer.Report != null)
                {
                    this.Designer.Report.CompiledReport?.Dictionary.Disconnect();
                    this.ViewerControl.LockButtonOpen(true);
                    this.Designer.Report.Dictionary.Connect(false, null, true);
                    this.Designer.Report.CompiledReport = null;
                }
                this.TextInfo = string.Empty;

                this.Designer.LockReportPreview = false;
                // Also covers renders that failed before EndRender could reset StateRender.
                this.StateRender = false;
                this.ViewerControl.LockButtonOpen(false);
                this.ViewerControl.UpdateControlsState();
            }
        }

        private void CompiledReport_EndRender(object sender, System.EventArgs e)
        {
            this.StateRender = false;
            var report = sender as StiReport;
            // For each QuickBooks database in the rendered report, the designer report's database
            // with the same name receives its final connection string.
            foreach (var database in report.Dictionary.Databases)
            {
                var database1 = database as StiQuickBooksDatabase;
                if (database1 != null)
                {
                    ((StiSqlDatabase)this.Designer.Report.Dictionary.Databases[database1.Name]).ConnectionString =
                        ((StiSqlDatabase)database1).ConnectionString;
                }
            }
        }

        private void CompiledReport_BeginRender(object sender, System.EventArgs e)
        {
            // Paired with EndRender; both handlers are attached only for the duration of one
            // refresh.
            this.StateRender = true;
        }

        #endregion

        #region Methods.InvokeEvent
        private void InvokeStateRenderChanged()
        {
            // Null-safe, so raising the event with no subscribers does nothing.
            this.StateRenderChanged?.Invoke(this, System.EventArgs.Empty);
        }
        #endregion
    }
}
