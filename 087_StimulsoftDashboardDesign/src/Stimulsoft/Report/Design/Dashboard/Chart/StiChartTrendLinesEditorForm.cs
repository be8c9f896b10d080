/*
 * Lets the user edit a chart element's trend lines on copies, not on the element's own list. The
 * constructor clones each of the element's trend lines, and Build adds one zone control per clone
 * to the container. Add appends a control for a new, empty trend line. OK rebuilds the clone list
 * from the controls and sets the OK result, after which a caller reads TrendLines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Design.Editors.Chart;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design.Dashboard.Chart
{
    public class StiChartTrendLinesEditorForm : StiForm
    {
        #region Fields.Complex
        /// <summary>
        /// Working copies shown in the dialog. This stays null when the form is built in design
        /// mode, and Build then adds nothing.
        /// </summary>
        private List<StiChartTrendLine> cloneTrendLines;
        private StiChartElement chartElement;
        #endregion

        #region Properties
        public List<StiChartTrendLine> TrendLines =>  this.cloneTrendLines;
        #endregion

        #region Methods
        private void Build()
        {
            if (cloneTrendLines == null)
                return;

            foreach (var item in cloneTrendLines)
            {
                var ctrl = new StiChartTrendLinesZoneControl(chartElement, item);

                zoneContainerTrendLines.Controls.Add(ctrl);
                // Moving each new control to child index 0 stores the controls in reverse list
                // order. For example, lines A, B give controls [B, A], which FillTrendLines reads
                // back from the last index as A, B.
                zoneContainerTrendLines.Controls.SetChildIndex(ctrl, 0);
            }
        }

        private void Localize()
        {
            this.Text = Base.Localization.StiLocalization.Get("Chart", "TrendLinesEditorForm");
            buttonOk.Text = Base.Localization.StiLocalization.Get("Buttons", "Ok");
            buttonCancel.Text = Base.Localization.StiLocalization.Get("Buttons", "Cancel");
            buttonAdd.Text = Base.Localization.StiLocalization.Get("Buttons", "Add");
        }

        private void FillTrendLines()
        {
            this.cloneTrendLines.Clear();

            // Walking from the last control to the first undoes the reversal made in Build.
            for (int index = this.zoneContainerTrendLines.Controls.Count - 1; index >= 0; index--)
            {
                var ctrl = this.zoneContainerTrendLines.Controls[index] as StiChartTrendLinesZoneControl;
                this.cloneTrendLines.Add(ctrl.GetTrendLine());
            }
        }
        #endregion

        #region Handlers
        private void ButtonAddColor_Click(object sender, EventArgs e)
        {
            // The new control is appended without SetChildIndex, so it sits last in the
            // collection. With controls [B, A] plus C, FillTrendLines reads C, A, B, which puts
            // the new line first in the list.
            var ctrl = new StiChartTrendLinesZoneControl(chartElement, new StiChartTrendLine());
            this.zoneContainerTrendLines.Controls.Add(ctrl);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // KeyPreview lets the form receive Escape before child controls. Closing here
                // leaves DialogResult unset to OK.
                e.Handled = true;
                this.Close();
            }
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            FillTrendLines();
            // Setting DialogResult on a modal form closes it, and only after the clone list has
            // been refilled.
            this.DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            this.Close();
        }
		#endregion

        #region Control.Dispose (for VS visual editor with autogeneration code)
        private IContainer components = null;
        private StiButtonPanel stiGroupLine1;
        private StiButton buttonCancel;
        private StiButton buttonOk;
        private StiZoneContainerControl zoneContainerTrendLines;
        private StiButton buttonAdd;
        private StiPanelBox panelContainer;
        private StiToolButton separatorButtons;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) this.components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.stiGroupLine1 = new Stimulsoft.Controls.StiButtonPanel();
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.zoneContainerTrendLines = new Design.Controls.StiZoneContainerControl();
            this.buttonAdd = new Stimulsoft.Controls.StiButton();
            this.panelContainer = new Stimulsoft.Controls.StiPanelBox();
            this.stiGroupLine1.SuspendLayout();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 927);
            this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(612, 100);
            this.stiGroupLine1.TabIndex = 2;
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(272, 24);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(  this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(422, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 10;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(438, 24);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.This_CancelClick);
            // 
            // zoneContainerTrendLines
            // 
            this.zoneContainerTrendLines.AllowDrop = true;
            this.zoneContainerTrendLines.AutoScroll = true;
            this.zoneContainerTrendLines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zoneContainerTrendLines.Location = new System.Drawing.Point(12, 12);
            this.zoneContainerTrendLines.Margin = new System.Windows.Forms.Padding(4);
            this.zoneContainerTrendLines.Name = "zoneContainerTrendLines";
            this.zoneContainerTrendLines.Padding = new System.Windows.Forms.Padding(4);
            this.zoneContainerTrendLines.ShowBorder = true;
            this.zoneContainerTrendLines.Size = new System.Drawing.Size(540, 783);
            this.zoneContainerTrendLines.TabIndex = 0;
            // 
            // buttonAdd
            // 
            this.buttonAdd.AutoWidth = true;
            this.buttonAdd.FixedHeight = true;
            this.buttonAdd.Location = new System.Drawing.Point(24, 23);
            this.buttonAdd.Margin = new System.Windows.Forms.Padding(6);
            this.buttonAdd.MinAutoWidth = 80;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(160, 52);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(  this.ButtonAddColor_Click);
            // 
            // panelContainer
            // 
            this.panelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right));
            this.panelContainer.Controls.Add(this.zoneContainerTrendLines);
            this.panelContainer.Location = new System.Drawing.Point(24, 94);
            this.panelContainer.Margin = new System.Windows.Forms.Padding(4);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new System.Windows.Forms.Padding(12);
            this.panelContainer.Size = new System.Drawing.Size(564, 807);
            this.panelContainer.TabIndex = 1;
            // 
            // StiChartTrendLinesEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(612, 1027);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.stiGroupLine1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(554, 656);
            this.Name = "StiChartTrendLinesEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Constants Lines";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.stiGroupLine1.ResumeLayout(false);
            this.panelContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
		
        public StiChartTrendLinesEditorForm(Report.Dashboard.IStiChartElement chartElement)
        {
			this.InitializeNetCoreFont();
            this.DoubleBuffered = true;
            this.InitializeComponent();

			if (this.DesignMode) return;
            
            this.chartElement = (StiChartElement)chartElement;
            // Each line is cloned, so edits that are cancelled never reach the element's
            // TrendLines.
            this.cloneTrendLines = this.chartElement.TrendLines.ConvertAll(c => (StiChartTrendLine)c.Clone());

            Localize();
            Build();

            this.ShowIcon = false;

            this.zoneContainerTrendLines.EmptyImage = Images.StiReportDesignImages.Tasks.ChartTrendLine(Base.StiImageSize.Large, true);
            this.zoneContainerTrendLines.EmptyText = Base.Localization.StiLocalization.Get("PropertyMain", "NoElements");
        }
    }
}
