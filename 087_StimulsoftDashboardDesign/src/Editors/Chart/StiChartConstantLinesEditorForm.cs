/*
 * Lets the user edit a chart element's constant lines in a dialog without touching the chart until
 * the user confirms. The constructor clones the chart's lines into a list box. Selecting an item
 * shows it in the designer's property grid, where edits change the clone. Ok saves an undo point
 * and then copies the list back into the chart, while Cancel or Escape just closes the form.
 * Closing the form in any way points the grid back at the chart and drops the grid subscription
 * made in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.PropertyGrid;
using Stimulsoft.Dashboard.Design.Controls;

namespace Stimulsoft.Dashboard.Design.Editors.Chart
{
    public class StiChartConstantLinesEditorForm : StiInplaceToolForm
    {
        #region Fields & Properties
        /// <summary>
        /// The chart whose ConstantLines collection is read in Build and replaced in
        /// FillConstantLines.
        /// </summary>
        private StiChartElement chart;

        private StiReport Report => chart?.Report;

        /// <summary>
        /// Resolves to null when there is no chart, report or designer, or when the designer
        /// control is not a StiDesignerControl.
        /// </summary>
        private StiDesignerControl Designer => Report?.Designer?.DesignerControl as StiDesignerControl;

        private StiReportPropertyGrid PropertyGrid => StiPropertiesPanelHelper.GetPropertyGrid(Designer);
        #endregion

        #region Methods
        private void Build()
        {
            // With no collection there is nothing to list, so the box stays empty.
            if (this.chart.ConstantLines == null)
                return;
            foreach (StiChartConstantLines item in this.chart.ConstantLines)
            {
                // Each line is cloned so that grid edits stay on copies and Cancel leaves the
                // chart as it was.
                this.listBoxItems.Items.Add(item.Clone());
            }
            if (this.listBoxItems.Items.Count > 0)
                this.listBoxItems.SelectedIndex = 0;
        }

        public override void DoScaling()
        {
            this.listBoxItems.ItemHeight = StiScaleUI.I(24);
        }

        public override void Localize()
        {
            Text = StiLocalization.Get("Chart", "ConstantLinesEditorForm");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.buttonAddConstantLine.Text = StiLocalization.Get("Chart", "AddConstantLine");
            // Sizes the button to its localized caption plus a scaled margin, so longer
            // translations are not clipped.
            this.buttonAddConstantLine.Width = TextRenderer.MeasureText(this.buttonAddConstantLine.Text, this.buttonAddConstantLine.Font).Width + StiScaleUI.I8;
            StiPropertiesPanelService.SetDisplayValue(Designer, Loc.GetMain("ConstantLines"));
        }

        private void FillConstantLines()
        {
            // Replaces the whole collection, keeping the list box order. An empty list leaves the
            // chart with no constant lines.
            this.chart.ConstantLines.Clear();
            this.chart.ConstantLines.AddRange(this.listBoxItems.Items.Cast<StiChartConstantLines>().ToArray());
        }
        #endregion

        #region Handlers
        private void ButtonAddConstantLine_Click(object sender, EventArgs e)
        {
            var item = new StiChartConstantLines();
            this.listBoxItems.Items.Add(item);
            this.listBoxItems.SelectedItem = item;
            this.listBoxItems.Focus();
        }

        private void ListBoxItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Pushes the selected clone into the designer's properties panel so it can be edited
            // there.
            if (this.listBoxItems.SelectedItem != null)
                StiPropertiesPanelHelper.ActivatePanel(Designer, this.listBoxItems.SelectedItem);
        }
        #endregion

        #region Handlers
        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Redraws the list so captions reflect a property just changed in the grid.
            this.listBoxItems.Invalidate();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            StiPropertiesPanelService.SetDisplayValue(Designer, null);
            // Points the grid back at the chart, since it may still hold a clone that the chart
            // will not keep.
            this.PropertyGrid.SelectedObject = this.chart;
            // Removes the handler added in the constructor, so the grid stops calling into the
            // closed form.
            PropertyGrid.PropertyValueChanged -= PropertyGrid_PropertyValueChanged;
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches the form even when a child control has focus.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // The undo point is recorded before FillConstantLines replaces the chart's collection.
            Designer.UndoRedoSave(Loc.Get("PropertyMain", "ConstantLines"), true);

            this.FillConstantLines();

            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region IDisposable
        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        private StiButtonPanel stiGroupLine1;
        private StiButton buttonCancel;
        private StiButton buttonOk;
        private StiChartConstantLineListBox listBoxItems;
        private StiButton buttonAddConstantLine;
        private StiToolButton separatorButtons;

        private void InitializeComponent()
        {
            this.stiGroupLine1 = new StiButtonPanel();
            this.buttonOk = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.buttonCancel = new StiButton();
            this.buttonAddConstantLine = new StiButton();
            this.listBoxItems = new StiChartConstantLineListBox();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 810);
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
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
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
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // buttonAddConstantLine
            // 
            this.buttonAddConstantLine.AutoWidth = true;
            this.buttonAddConstantLine.FixedHeight = true;
            this.buttonAddConstantLine.Location = new System.Drawing.Point(24, 29);
            this.buttonAddConstantLine.Margin = new System.Windows.Forms.Padding(6);
            this.buttonAddConstantLine.Name = "buttonAddConstantLine";
            this.buttonAddConstantLine.Size = new System.Drawing.Size(237, 52);
            this.buttonAddConstantLine.TabIndex = 0;
            this.buttonAddConstantLine.Text = "Add Constant Line";
            this.buttonAddConstantLine.UseVisualStyleBackColor = true;
            this.buttonAddConstantLine.Click += new System.EventHandler(this.ButtonAddConstantLine_Click);
            // 
            // listBoxItems
            // 
            this.listBoxItems.AllowDrop = true;
            this.listBoxItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxItems.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.listBoxItems.Location = new System.Drawing.Point(24, 94);
            this.listBoxItems.Margin = new System.Windows.Forms.Padding(6, 6, 6, 0);
            this.listBoxItems.Name = "listBoxItems";
            this.listBoxItems.Size = new System.Drawing.Size(564, 693);
            this.listBoxItems.SelectedIndexChanged += new EventHandler(this.ListBoxItems_SelectedIndexChanged);
            this.listBoxItems.TabIndex = 1;
            // 
            // StiChartConstantLinesEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(612, 910);
            this.Controls.Add(this.buttonAddConstantLine);
            this.Controls.Add(this.listBoxItems);
            this.Controls.Add(this.stiGroupLine1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(554, 656);
            this.Name = "StiChartConstantLinesEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Constants Lines";
            this.KeyDown += new KeyEventHandler(this.This_KeyDown);
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructors
        public StiChartConstantLinesEditorForm(StiChartElement chart)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            InitializeComponent();
            // The designer surface has no chart or grid, so setup stops here.
            if (this.DesignMode)
                return;

            // Set before DoScaling and Localize, because Designer, and so the properties panel, is
            // reached through the chart.
            this.chart = chart;
            DoScaling();
            Localize();
            this.Build();
            this.ShowIcon = false;
            
            PropertyGrid.PropertyValueChanged += this.PropertyGrid_PropertyValueChanged;
        }
        #endregion
    }
}
