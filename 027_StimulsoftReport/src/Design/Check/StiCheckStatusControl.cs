/*
 * Shows the results of checking a report as a paged, filterable list. BuildChecks may compile the
 * report, then runs StiCheckEngine, adds compile errors and the designer's rendering messages, and
 * sorts the checks into four lists by status. BuildVisibleList then joins the lists whose filter
 * buttons are checked and shows fifty entries per page as StiCheckControl items with separator
 * lines between them. The filter buttons save their state through StiSettings under
 * "CheckSettings" and rebuild the page when toggled, and the paging buttons move pageIndex before
 * rebuilding. Process is raised before a check and Checked after it, carrying the four counts.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Controls.DesktopIntegration;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Components;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design.Check 
{
    /// <summary>
    /// Представляет элемент управления для вывода состояния проверки отчета.
    /// </summary>
    [ToolboxItem(false)]
    public class StiCheckStatusControl : UserControl, IStiVisualThemeControl
    {
        #region Fields
        internal SuperTooltip superTooltip;
        internal ToolTip toolTip;
        internal StiPanel listBoxItems;
        internal StiToolBar toolStripError;
        internal StiButtonItemX buttonErrorsItem;
        internal StiButtonItemX buttonWarningsItem;
        internal StiButtonItemX buttonInformationMessagesItem;
        internal StiButtonItemX buttonReportRenderingMessagesItem;
        private StiGroupPanel panelButtons;
        private StiPanel panelButtons1;
        /// <summary>
        /// Number of checks shown per page; paging arithmetic in BuildVisibleList depends on it.
        /// </summary>
        private int range = 50;
        /// <summary>
        /// Total count divided by range, rounded down; ButtonLast_Click jumps to this index and
        /// relies on BuildVisibleList clamping it.
        /// </summary>
        private int pageCount = 0;
        /// <summary>
        /// Zero-based page shown; BuildVisibleList pulls it back onto the last page when it points
        /// past the end.
        /// </summary>
        private int pageIndex = 0;
        /// <summary>
        /// The CheckedChanged handlers do nothing until this is true, which the constructor sets
        /// only after applying the saved filter states.
        /// </summary>
        private bool lockButton = false;
        /// <summary>
        /// Set to null by CrearResults and rebuilt by BuildChecks.
        /// </summary>
        private List<StiCheck> errorsList;
        private List<StiCheck> warningsList;
        private List<StiCheck> informationMessagesList;
        private List<StiCheck> reportRenderingMessagesList;
        private StiReport report;
        private StiLabel textBlockRange;
        private StiLabel textBlockInfo;
        private StiButtonItemX buttonSettings;
        private StiToolButtonX buttonShowSettings;
        private StiButtonItemX buttonCheck;
        private StiButton firstButton;
        private StiButton lastButton;
        private StiButton nextButton;
        private StiButton prevButton;
        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Возникает, когда начинается проверка отчета.
        /// </summary>
        public event EventHandler Process;
        private void InvokeProcess()
        {
            this.Process?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Возникает, когда проверка отчета закончилась.
        /// </summary>
        public event StiCheckStatusEventHandler Checked;
        private void InvokeChecked()
        {
            // Counts are read from the four lists, so this must run only after BuildChecks has
            // refilled them.
            this.Checked?.Invoke(this, new StiCheckStatusEventArgs(errorsList.Count, warningsList.Count, informationMessagesList.Count, reportRenderingMessagesList.Count));
        }

        /// <summary>
        /// Called from the constructor after InitializeComponent, replacing the images on the
        /// paging buttons and the filter and settings menu items.
        /// </summary>
        private void DoScaling()
        {
            firstButton.Image = StiReportDesignImages.Check.FirstPage(StiImageSize.Small, true);
            prevButton.Image = StiReportDesignImages.Check.PrevPage(StiImageSize.Small, true);
            nextButton.Image = StiReportDesignImages.Check.NextPage(StiImageSize.Small, true);
            lastButton.Image = StiReportDesignImages.Check.LastPage(StiImageSize.Small, true);

            this.buttonErrorsItem.Image = StiReportDesignImages.Actions.Error(StiImageSize.Small, true);
            this.buttonWarningsItem.Image = StiReportDesignImages.Actions.Warning(StiImageSize.Small, true);
            this.buttonInformationMessagesItem.Image = StiReportDesignImages.Actions.Information(StiImageSize.Small, true);
            this.buttonReportRenderingMessagesItem.Image = StiReportDesignImages.Actions.RenderingMessage(StiImageSize.Small, true);
            this.buttonSettings.Image = StiReportDesignImages.Actions.Properties(StiImageSize.Small, true);

            this.buttonShowSettings.Image = StiReportDesignImages.Actions.Settings(StiImageSize.Small, true);
        }

        /// <summary>
        /// Выполняет проверку шаблона.
        /// </summary>
        public void BuildChecks(StiReport report, bool compileReport)
        {
            this.textBlockInfo.Text = StiLocalization.Get("Report", "Checking");
            // Indeterminate taskbar progress stays on until HideTaskbarProgress near the end of
            // this method.
            Windows7Taskbar.ShowTaskbarProgress(IntPtr.Zero, Windows7Taskbar.ThumbnailProgressState.Indeterminate);

            this.report = report;
            InvokeProcess();
            // The lists stay null from here until they are recreated below.
            CrearResults();

            // Size estimate counting components, data sources, relations, variables and every data
            // source column; e.g. 1000 components plus 20 sources of 30 columns gives 1620.
            int allComponentsCount = report.GetComponentsCount() +
                report.Dictionary.DataSources.Count + report.Dictionary.Relations.Count + report.Dictionary.Variables.Count;

            foreach (StiDataSource dataSource in report.Dictionary.DataSources)
            {
                allComponentsCount += dataSource.Columns.Count;
            }

            // Above 1500 the report counts as large, which affects whether it is recompiled below.
            bool workLimit = allComponentsCount > 1500;

            string galreniaCompileErrorMessage = null;
            string compileErrorMessage = null;
            if (compileReport && (report.CalculationMode == StiCalculationMode.Compilation))
            {
                // Compiles when there are no earlier results, the earlier compile had no errors,
                // or the report is small; a large report whose last compile failed is not compiled
                // again.
                if ((report.CompilerResults == null) || (report.CompilerResults.Errors.Count == 0) || (!workLimit))
                {
                    try
                    {
                        report.Compile("", StiOutputType.ClassLibrary, true, true);
                    }
                    catch (Exception ex)
                    {
                        // The message joins the outer and inner exception texts and, when known,
                        // the name of the method that failed.
                        if (ex is TargetInvocationException targetEx)
                        {
                            var targetSite = targetEx.InnerException.TargetSite != null ? $"TargetSite: {targetEx.InnerException.TargetSite.Name}" : string.Empty;
                            galreniaCompileErrorMessage = $"{targetEx.Message} {targetEx.InnerException.Message} ({targetSite})";
                        }
                        else
                        {
                            compileErrorMessage = ex.Message;
                        }
                    }
                }
            }

            StiCheckEngine checkEngine = new StiCheckEngine();
            var checks = checkEngine.CheckReport(report);

            report.ScriptPack();
            
            // At most one of the two messages is set; each is wrapped as a
            // StiCompilationErrorCheck on the report itself so it is listed with the other checks.
            if (galreniaCompileErrorMessage != null)
            {
                StiCompilationErrorCheck compileCheck = new StiCompilationErrorCheck();
                compileCheck.Element = report;
                compileCheck.Error = new CompilerError("", 0, 0, "", $"TargetInvocation exception: '{galreniaCompileErrorMessage}'");
                checks.Add(compileCheck);
            }
            else
            {
                if (compileErrorMessage != null)
                {
                    checks.Add(new StiCompilationErrorCheck
                    {
                        Element = report,
                        Error = new CompilerError("", 0, 0, "", compileErrorMessage)
                    });
                }
            }

            if (report.Designer != null)
            {
                // The cast throws if the designer control is not a StiDesignerControl.
                var designerControl = (StiDesignerControl)report.Designer.DesignerControl;

                var checkHelper = designerControl.CheckHelper;
                // Rendering messages come from the designer's helper, not from the check engine.
                if (checkHelper != null && checkHelper.ReportRenderingMessagesCount > 0 && checkHelper.ReportRenderingMessagesChecks != null)
                {
                    foreach (var check in checkHelper.ReportRenderingMessagesChecks)
                    {
                        checks.Add(check);
                    }
                }

                // Without a compile here, compile errors from the helper's earlier compilation are
                // carried over, skipping any whose LongMessage is already present.
                if (!compileReport && checkHelper != null && checkHelper.ErrorsCount > 0 && checkHelper.Checks != null)
                {
                    foreach (var check in checkHelper.Checks)
                    {
                        if (check is StiCompilationErrorCheck && checks.All(check1 => check1.LongMessage != check.LongMessage))
                        {
                            checks.Add(check);
                        }
                    }
                }
            }

            this.errorsList = new List<StiCheck>();
            this.warningsList = new List<StiCheck>();
            this.informationMessagesList = new List<StiCheck>();
            this.reportRenderingMessagesList = new List<StiCheck>();
            // Checks with any status other than these four are not added to any list.
            foreach (StiCheck check in checks)
            {
                switch (check.Status)
                {
                    case StiCheckStatus.Error:
                        this.errorsList.Add(check);
                        break;

                    case StiCheckStatus.Warning:
                        this.warningsList.Add(check);
                        break;

                    case StiCheckStatus.Information:
                        this.informationMessagesList.Add(check);
                        break;

                    case StiCheckStatus.ReportRenderingMessage:
                        this.reportRenderingMessagesList.Add(check);
                        break;
                }
            }

            BuildVisibleList();

            Windows7Taskbar.HideTaskbarProgress();
            // Shown only when the current filters leave nothing to list; ampersands and ellipses
            // are stripped from the localized text.
            this.textBlockInfo.Text = Loc.GetReport("NoIssues").Replace("&", string.Empty).Replace("...", string.Empty);
            InvokeChecked();
        }

        /// <summary>
        /// Rebuilds the page from scratch: joins the checked categories in the order errors,
        /// warnings, information, rendering messages, clamps pageIndex, then replaces every control
        /// in listBoxItems.
        /// </summary>
        private void BuildVisibleList()
        {
            List<StiCheck> checksList = new List<StiCheck>();
            if (this.buttonErrorsItem.Checked) checksList.AddRange(errorsList);
            if (this.buttonWarningsItem.Checked) checksList.AddRange(warningsList);
            if (this.buttonInformationMessagesItem.Checked) checksList.AddRange(informationMessagesList);
            if (this.buttonReportRenderingMessagesItem.Checked) checksList.AddRange(reportRenderingMessagesList);

            List<Control> controlsList = new List<Control>();

            // E.g. 120 checks give pageCount 2; pageIndex 2 shows positions 101 to 120, with toPos
            // capped below.
            this.pageCount = (int)Math.Floor((float)checksList.Count / (float)range);
            int fromPos = this.pageIndex * range + 1;
            int toPos = this.pageIndex * range + range;

            if (toPos > checksList.Count)
            {
                toPos = checksList.Count;
            }

            // Pulls an out-of-range pageIndex back to the last page; e.g. 100 checks with
            // pageIndex 2 gives fromPos 101, and since 100 % 50 is 0 the index becomes 1 and
            // fromPos 51.
            if ((fromPos > checksList.Count) && (checksList.Count != 0))
            {
                if (checksList.Count % range == 0)
                {
                    this.pageIndex = checksList.Count / range - 1;
                }
                else
                {
                    this.pageIndex = checksList.Count / range;
                }

                fromPos = this.pageIndex * range + 1;
            }

            // Vertical gap between entries, scaled to the UI; the separator line is drawn in the
            // middle of it.
            int separator = (int)Math.Ceiling(6 * StiScaleUI.Y);
            int pos = 0;
            // Positions are one-based, so each check is read at index - 1 and that number is
            // passed on to the check control.
            for (int index = fromPos; index <= toPos; index++)
            {
                StiCheck check = checksList[index - 1];
                // Width leaves room for the gap and a vertical scroll bar.
                StiCheckControl checkControl = new StiCheckControl(this.report, check, index, this, listBoxItems.Width - separator - SystemInformation.VerticalScrollBarWidth);
                checkControl.Location = new Point(0, pos);
                pos += checkControl.Height + separator;
                controlsList.Add(checkControl);
                // No line is drawn after the last entry on the page.
                if (index != toPos)
                {
                    var line = new Line()
                    {
                        DashStyle = System.Drawing.Drawing2D.DashStyle.Solid,
                        ForeColor = StiUX.Separator,
                        Location = new Point(SystemInformation.VerticalScrollBarWidth, pos - separator / 2),
                        Size = new Size(checkControl.Width - SystemInformation.VerticalScrollBarWidth, 1)
                    };
                    controlsList.Add(line);
                }
            }

            this.listBoxItems.SuspendLayout();
            // The controls are copied before Clear so they can still be disposed after removal.
            var oldControls = this.listBoxItems.Controls.Cast<Control>().ToList();
            this.listBoxItems.Controls.Clear();
            foreach (Control oldControl in oldControls)
            {
                oldControl.Dispose();
            }
            // Each new page starts scrolled to the top.
            this.listBoxItems.VerticalScroll.Value = 0;
            this.listBoxItems.PerformLayout();
            foreach (Control control in controlsList)
            {
                this.listBoxItems.Controls.Add(control);
            }

            this.listBoxItems.ResumeLayout();            
            this.listBoxItems.Visible = (controlsList.Count > 0);
            this.textBlockInfo.Visible = (controlsList.Count == 0);

            // The paging bar and the strip above it appear only when the checks do not fit on a
            // single page.
            this.panelButtons.Visible = checksList.Count > this.range;
            this.panelButtons1.Visible = this.panelButtons.Visible;

            this.textBlockRange.Text = string.Format("{0} - {1}", fromPos, toPos);
            // First and previous are enabled past page 0; next and last only while positions
            // remain after toPos.
            this.firstButton.Enabled = this.prevButton.Enabled = this.pageIndex > 0;
            this.lastButton.Enabled = this.nextButton.Enabled = toPos < checksList.Count;
            this.toolStripError.Visible = true;
        }

        /// <summary>
        /// Drops all four result lists; BuildChecks calls this before refilling them.
        /// </summary>
        public void CrearResults()
        {
            this.errorsList = null;
            this.warningsList = null;
            this.informationMessagesList = null;
            this.reportRenderingMessagesList = null;
        }

        private void Localize()
        {
            this.textBlockInfo.Text = StiLocalization.Get("Report", "Checking");
            this.buttonErrorsItem.Text = StiLocalization.Get("Report", "Errors");
            this.buttonWarningsItem.Text = StiLocalization.Get("Report", "Warnings");
            this.buttonInformationMessagesItem.Text = StiLocalization.Get("Report", "InformationMessages");
            this.buttonReportRenderingMessagesItem.Text = StiLocalization.Get("Report", "ReportRenderingMessages");
            this.buttonSettings.Text = StiLocalization.Get("Export", "Settings");
        }

        /// <summary>
        /// Settings are loaded before the key is set and saved, so the saved file contains this
        /// flag along with the other stored values.
        /// </summary>
        private void SetSettings(ButtonItem button, string key)
        {
            StiSettings.Load();
            StiSettings.Set("CheckSettings", key, button.Checked);
            StiSettings.Save();
        }

        /// <summary>
        /// Удаляет вывод проверки отчета с формы.
        /// </summary>
        /// <param name="control">Элемент управления.</param>
        /// <param name="check">Проверяемый объект.</param>
        internal void RemoveCheckControl(StiCheckControl control, StiCheck check)
        {
            // Removes the check from whichever list holds it; a null list is skipped.
            if (this.errorsList != null && this.errorsList.Contains(check)) this.errorsList.Remove(check);
            if (this.warningsList != null && this.warningsList.Contains(check)) this.warningsList.Remove(check);
            if (this.informationMessagesList != null && this.informationMessagesList.Contains(check)) this.informationMessagesList.Remove(check);
            if (this.reportRenderingMessagesList != null && this.reportRenderingMessagesList.Contains(check)) this.reportRenderingMessagesList.Remove(check);

            // The control is only disabled, not removed; the page and its numbering stay as they
            // are until the next BuildVisibleList.
            control.Enabled = false;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Keeps the list panel as wide as the control, since check controls take their width
            // from it.
            this.listBoxItems.Width = this.Width;
        }

        private void TextBlockInfo_Paint(object sender, PaintEventArgs e)
        {
            var image = StiReportDesignImages.Check.NoErrors(StiImageSize.Large, true);

            Label label = sender as Label;
            // The image is centred horizontally and placed its own height plus a scaled offset
            // above the middle, so it sits above the centred text.
            Rectangle rectangle = new Rectangle(label.Width / 2 - image.Width / 2, label.Height / 2 - image.Height - StiScaleUI.I10, image.Width, image.Height);

            e.Graphics.DrawImage(image, rectangle);
        }

        #region Settings
        private void ButtonErrors_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockButton)
            {
                SetSettings(this.buttonErrorsItem, "ShowErrors");
                // Rebuilds only when this category has checks, since otherwise the visible list
                // would not change.
                if (this.errorsList.Count != 0) BuildVisibleList();
            }
        }

        private void ButtonWarnings_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockButton)
            {
                SetSettings(this.buttonWarningsItem, "ShowWarnings");
                if (this.warningsList.Count != 0) BuildVisibleList();
            }
        }

        private void ButtonInformationMessages_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockButton)
            {
                SetSettings(this.buttonInformationMessagesItem, "ShowInformationMessages");
                if (this.informationMessagesList.Count != 0) BuildVisibleList();
            }
        }

        private void ButtonReportRenderingMessages_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockButton)
            {
                SetSettings(this.buttonReportRenderingMessagesItem, "ReportRenderingMessages");
                // The saved key for rendering messages is "ReportRenderingMessages", matching what
                // the constructor reads.
                if (this.reportRenderingMessagesList.Count != 0) BuildVisibleList();
            }
        }
        #endregion

        #region Paging
        private void ButtonFirst_Click(object sender, EventArgs e)
        {
            this.pageIndex = 0;
            BuildVisibleList();
        }

        private void ButtonLast_Click(object sender, EventArgs e)
        {
            // May point one past the last page when the count is a multiple of range;
            // BuildVisibleList clamps it.
            this.pageIndex = this.pageCount;
            BuildVisibleList();
        }

        private void ButtonPrevious_Click(object sender, EventArgs e)
        {
            // No lower bound is checked here; BuildVisibleList disables this button on page 0.
            this.pageIndex--;
            BuildVisibleList();
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            this.pageIndex++;
            BuildVisibleList();
        }
        #endregion

        private void ButtonSettings_Click(object sender, EventArgs e)
        {
            using (StiCheckSettingsForm form = new StiCheckSettingsForm())
            {
                // When hosted in a group panel inside a popup, the popup is closed before the
                // modal settings dialog opens.
                if (Parent is GroupPanel parent)
                {
                    if (parent.Parent is StiPopupForm popupParent)
                    {
                        popupParent.ClosePopupForm();
                    }
                }

                // Owned by the parent form so the dialog stays in front of it.
                form.Owner = this.ParentForm;
                form.ShowDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns the tooltip.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Creates the child controls, the filter items under buttonShowSettings and the paging
        /// buttons, and wires their event handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new ToolTip(this.components);
            this.superTooltip = new SuperTooltip();
            this.listBoxItems = new StiPanel();
            this.textBlockInfo = new StiLabel();
            this.toolStripError = new StiToolBar();
            this.buttonShowSettings = new StiToolButtonX();
            this.buttonErrorsItem = new StiButtonItemX();
            this.buttonWarningsItem = new StiButtonItemX();
            this.buttonInformationMessagesItem = new StiButtonItemX();
            this.buttonReportRenderingMessagesItem = new StiButtonItemX();
            this.buttonSettings = new StiButtonItemX();
            this.buttonCheck = new StiButtonItemX();
            this.panelButtons = new StiGroupPanel();
            this.lastButton = new StiButton();
            this.nextButton = new StiButton();
            this.prevButton = new StiButton();
            this.firstButton = new StiButton();
            this.textBlockRange = new StiLabel();
            this.panelButtons1 = new StiPanel();
            this.toolStripError.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxItems
            // 
            this.listBoxItems.AutoScroll = true;
            this.listBoxItems.Dock = DockStyle.Fill;
            this.listBoxItems.Location = new Point(0, 64);
            this.listBoxItems.Margin = new Padding(6, 6, 6, 6);
            this.listBoxItems.Name = "listBoxItems";
            this.listBoxItems.Size = new Size(1372, 824);
            this.listBoxItems.TabIndex = 8;
            this.listBoxItems.Visible = false;
            // 
            // textBlockInfo
            // 
            this.textBlockInfo.Dock = DockStyle.Fill;
            this.textBlockInfo.Location = new Point(0, 64);
            this.textBlockInfo.Margin = new Padding(6, 0, 6, 0);
            this.textBlockInfo.Name = "textBlockInfo";
            this.textBlockInfo.Size = new Size(1372, 824);
            this.textBlockInfo.TabIndex = 2;
            this.textBlockInfo.Text = "No Issues";
            this.textBlockInfo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // toolStripError
            // 
            this.toolStripError.AccessibleDescription = "toolStrip1 (toolStripError)";
            this.toolStripError.AccessibleName = "toolStrip1";
            this.toolStripError.AccessibleRole = AccessibleRole.ToolBar;
            this.toolStripError.Controls.Add(this.buttonShowSettings);
            this.toolStripError.Dock = DockStyle.Top;
            this.toolStripError.Font = new Font("Arial", 9f);
            this.toolStripError.Location = new Point(0, 0);
            this.toolStripError.Name = "toolStripError";
            this.toolStripError.Size = new Size(1372, 64);
            this.toolStripError.TabIndex = 15;
            this.toolStripError.Text = "toolStrip1";
            // 
            // buttonShowSettings
            // 
            this.buttonShowSettings.AccessibleRole = AccessibleRole.PushButton;
            this.buttonShowSettings.AutoExpandOnClick = true;
            this.buttonShowSettings.AutoWidth = true;
            this.buttonShowSettings.Dock = DockStyle.Right;
            this.buttonShowSettings.Image = StiReportDesignImages.Actions.Settings(StiImageSize.Small, true);
            this.buttonShowSettings.Location = new Point(1310, 6);
            this.buttonShowSettings.LockClosePopup = false;
            this.buttonShowSettings.Margin = new Padding(6, 6, 6, 6);
            this.buttonShowSettings.Name = "buttonShowSettings";
            this.buttonShowSettings.ShowArrow = true;
            this.buttonShowSettings.Size = new Size(56, 52);
            this.buttonShowSettings.SubItems.AddRange(new BaseItem[] {
                this.buttonErrorsItem,
                this.buttonWarningsItem,
                this.buttonInformationMessagesItem,
                this.buttonReportRenderingMessagesItem,
                this.buttonSettings});
            this.buttonShowSettings.TabIndex = 0;
            // 
            // buttonErrorsItem
            // 
            this.buttonErrorsItem.AutoCheckOnClick = true;
            this.buttonErrorsItem.GlobalItem = false;
            this.buttonErrorsItem.ImagePaddingHorizontal = 16;
            this.buttonErrorsItem.ImagePaddingVertical = 12;
            this.buttonErrorsItem.Name = "buttonErrorsItem";
            this.buttonErrorsItem.Text = "Errors";
            this.buttonErrorsItem.CheckedChanged += new EventHandler(this.ButtonErrors_CheckedChanged);
            // 
            // buttonWarningsItem
            // 
            this.buttonWarningsItem.AutoCheckOnClick = true;
            this.buttonWarningsItem.GlobalItem = false;
            this.buttonWarningsItem.ImagePaddingHorizontal = 16;
            this.buttonWarningsItem.ImagePaddingVertical = 12;
            this.buttonWarningsItem.Name = "buttonWarningsItem";
            this.buttonWarningsItem.Text = "Warnings";
            this.buttonWarningsItem.CheckedChanged += new EventHandler(this.ButtonWarnings_CheckedChanged);
            // 
            // buttonInformationMessagesItem
            // 
            this.buttonInformationMessagesItem.AutoCheckOnClick = true;
            this.buttonInformationMessagesItem.GlobalItem = false;
            this.buttonInformationMessagesItem.ImagePaddingHorizontal = 16;
            this.buttonInformationMessagesItem.ImagePaddingVertical = 12;
            this.buttonInformationMessagesItem.Name = "buttonInformationMessagesItem";
            this.buttonInformationMessagesItem.Text = "InformationMessages";
            this.buttonInformationMessagesItem.CheckedChanged += new EventHandler(this.ButtonInformationMessages_CheckedChanged);
            // 
            // buttonReportRenderingMessagesItem
            // 
            this.buttonReportRenderingMessagesItem.AutoCheckOnClick = true;
            this.buttonReportRenderingMessagesItem.GlobalItem = false;
            this.buttonReportRenderingMessagesItem.ImagePaddingHorizontal = 16;
            this.buttonReportRenderingMessagesItem.ImagePaddingVertical = 12;
            this.buttonReportRenderingMessagesItem.Name = "buttonReportRenderingMessagesItem";
            this.buttonReportRenderingMessagesItem.Text = "ReportRenderingMessages";
            this.buttonReportRenderingMessagesItem.CheckedChanged += new EventHandler(this.ButtonReportRenderingMessages_CheckedChanged);
            // 
            // buttonSettings
            // 
            this.buttonSettings.BeginGroup = true;
            this.buttonSettings.ImagePaddingHorizontal = 16;
            this.buttonSettings.ImagePaddingVertical = 12;
            this.buttonSettings.ItemAlignment = eItemAlignment.Far;
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.Text = "Settings";
            this.buttonSettings.Click += new EventHandler(this.ButtonSettings_Click);
            // 
            // buttonCheck
            // 
            this.buttonCheck.ImagePaddingHorizontal = 16;
            this.buttonCheck.ImagePaddingVertical = 12;
            this.buttonCheck.Name = "buttonCheck";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.lastButton);
            this.panelButtons.Controls.Add(this.nextButton);
            this.panelButtons.Controls.Add(this.prevButton);
            this.panelButtons.Controls.Add(this.firstButton);
            this.panelButtons.Controls.Add(this.textBlockRange);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Location = new Point(0, 894);
            this.panelButtons.Margin = new Padding(6, 6, 6, 6);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(1372, 69);
            this.panelButtons.TabIndex = 17;
            this.panelButtons.Visible = false;
            // 
            // lastButton
            // 
            this.lastButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lastButton.Location = new Point(858, 11);
            this.lastButton.Margin = new Padding(6, 6, 6, 6);
            this.lastButton.Name = "lastButton";
            this.lastButton.Size = new Size(52, 52);
            this.lastButton.TabIndex = 6;
            this.lastButton.Click += new EventHandler(this.ButtonLast_Click);
            // 
            // nextButton
            // 
            this.nextButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nextButton.Location = new Point(800, 11);
            this.nextButton.Margin = new Padding(6, 6, 6, 6);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new Size(52, 52);
            this.nextButton.TabIndex = 5;
            this.nextButton.Click += new EventHandler(this.ButtonNext_Click);
            // 
            // prevButton
            // 
            this.prevButton.Location = new Point(530, 11);
            this.prevButton.Margin = new Padding(6, 6, 6, 6);
            this.prevButton.Name = "prevButton";
            this.prevButton.Size = new Size(52, 52);
            this.prevButton.TabIndex = 3;
            this.prevButton.Click += new EventHandler(this.ButtonPrevious_Click);
            // 
            // firstButton
            // 
            this.firstButton.Location = new Point(472, 11);
            this.firstButton.Margin = new Padding(6, 6, 6, 6);
            this.firstButton.Name = "firstButton";
            this.firstButton.Size = new Size(52, 52);
            this.firstButton.TabIndex = 2;
            this.firstButton.Click += new EventHandler(this.ButtonFirst_Click);
            // 
            // textBlockRange
            // 
            this.textBlockRange.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBlockRange.Location = new Point(584, 13);
            this.textBlockRange.Margin = new Padding(6, 0, 6, 0);
            this.textBlockRange.Name = "textBlockRange";
            this.textBlockRange.Size = new Size(204, 44);
            this.textBlockRange.TabIndex = 1;
            this.textBlockRange.Text = "1-100";
            this.textBlockRange.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelButtons1
            // 
            this.panelButtons1.Dock = DockStyle.Bottom;
            this.panelButtons1.Location = new Point(0, 888);
            this.panelButtons1.Margin = new Padding(6, 6, 6, 6);
            this.panelButtons1.Name = "panelButtons1";
            this.panelButtons1.Size = new Size(1372, 6);
            this.panelButtons1.TabIndex = 18;
            this.panelButtons1.Visible = false;
            // 
            // StiCheckStatusControl
            // 
            this.AutoScaleDimensions = new SizeF(12f, 25f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.textBlockInfo);
            this.Controls.Add(this.listBoxItems);
            this.Controls.Add(this.panelButtons1);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.toolStripError);
            this.Margin = new Padding(0);
            this.Name = "StiCheckStatusControl";
            this.Size = new Size(1372, 963);
            this.toolStripError.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// showSettings decides whether the Settings item is visible in the toolbar menu.
        /// </summary>
        public StiCheckStatusControl(bool showSettings)
        {
            InitializeComponent();
            RefreshThemeColors();
            DoScaling();

            // In design mode the control keeps its defaults and skips localization and stored
            // settings.
            if (this.DesignMode) return;
            Localize();

            // The toolbar stays hidden until BuildVisibleList shows it after the first check.
            this.toolStripError.Visible = false;

            // Every category is shown when no setting has been saved for it.
            StiSettings.Load();
            this.buttonErrorsItem.Checked = StiSettings.GetBool("CheckSettings", "ShowErrors", true);
            this.buttonWarningsItem.Checked = StiSettings.GetBool("CheckSettings", "ShowWarnings", true);
            this.buttonInformationMessagesItem.Checked = StiSettings.GetBool("CheckSettings", "ShowInformationMessages", true);
            this.buttonReportRenderingMessagesItem.Checked = StiSettings.GetBool("CheckSettings", "ReportRenderingMessages", true);

            // The "no issues" label is shown and the list hidden until results arrive.
            textBlockInfo.Visible = true;
            listBoxItems.Visible = false;

            this.lockButton = true;
            this.buttonSettings.Visible = showSettings;

            // Draws the status image above the label text.
            this.textBlockInfo.Paint += TextBlockInfo_Paint;
        }
        /// <summary>
        /// Applies theme colours to the toolbar; called from the constructor and can be called
        /// again when the theme changes.
        /// </summary>
        public virtual void RefreshThemeColors()
        {
            this.toolStripError.BackColor = StiUX.Background;
        }

        /// <summary>
        /// Kept out of designer serialization.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsReportChanged { get; set; }
    }
}
