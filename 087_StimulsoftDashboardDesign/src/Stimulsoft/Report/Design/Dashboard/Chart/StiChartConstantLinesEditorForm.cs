/*
 * Edits a list of chart constant lines in a dialog. Each entry gets its own zone control in a
 * scrolling container, and the toolbar adds, removes and reorders those zones. Focus changes in
 * the container decide which toolbar buttons are enabled. Only OK writes the zones back into the
 * list, reading the container in reverse so the caller's order is kept.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Design.Editors.Chart;
using Stimulsoft.Report.Design.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design.Dashboard.Chart
{
    public class StiChartConstantLinesEditorForm : Form
    {
        /// <summary>
        /// Passed to every zone control that Build and the Add button create; it stays null in
        /// design mode.
        /// </summary>
        private StiReport report;
        private IContainer components;
        private Bar bar2;
        private ButtonItem buttonAddConstantLine;
        private ButtonItem buttonRemoveConstantLine;
        private ButtonItem buttonMoveUp;
        private ButtonItem buttonMoveDown;
        private StiGroupLine stiGroupLine1;
        private Button buttonCancel;
        private Button buttonOk;
        private StiZoneContainerControl zoneContainerConstantLines;
        private StiGroupLine stiGroupLine2;

        /// <summary>
        /// Holds the caller's list reference. After OK it holds the edited lines, or a new list if
        /// null was passed.
        /// </summary>
        public List<StiChartConstantLines> ConstantLines { get; private set; }

        public StiChartConstantLinesEditorForm(StiReport report, List<StiChartConstantLines> constantLines)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            this.InitializeComponent();

            // In the designer, construction stops after layout, so no report, images, localization
            // or zones are loaded.
            if (this.DesignMode)
                return;

            this.report = report;

            this.DoScaling();

            this.ConstantLines = constantLines;
            this.Localize();
            this.Build();
            this.ShowIcon = false;
        }

        private void Build()
        {
            if (this.ConstantLines == null) return;

            foreach (var constantLine in this.ConstantLines)
            {
                var zone = new StiChartConstantLinesZoneControl(this.report, constantLine);
                this.zoneContainerConstantLines.Controls.Add(zone);
                // Moving each zone to index 0 stores the list reversed: for [A, B, C] the controls
                // end up as [C, B, A]. FillConstantLines undoes this by reading from the last
                // index down.
                this.zoneContainerConstantLines.Controls.SetChildIndex(zone, 0);
            }

            this.UpdateState();
            this.UpdateStateGroupLines();
        }

        /// <summary>
        /// These images replace the resource images assigned in InitializeComponent.
        /// </summary>
        private void DoScaling()
        {
            this.buttonAddConstantLine.Image = StiReportDesignImages.Actions.NewConstantLine();
            this.buttonRemoveConstantLine.Image = StiReportDesignImages.Actions.Remove();
            this.buttonMoveUp.Image = StiReportDesignImages.Actions.MoveUp();
            this.buttonMoveDown.Image = StiReportDesignImages.Actions.MoveDown();
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("Chart", "ConstantLinesEditorForm");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.buttonAddConstantLine.Text = StiLocalization.Get("Buttons", "Add");
            this.buttonRemoveConstantLine.Text = StiLocalization.Get("Buttons", "Remove");
        }

        /// <summary>
        /// Clears and refills the caller's list in place, so the caller sees the edits through its
        /// own reference; with a null list a new one is created and exposed through ConstantLines.
        /// Only OK calls this, so Cancel and Escape leave the list untouched.
        /// </summary>
        private void FillConstantLines()
        {
            if (this.ConstantLines == null)
                this.ConstantLines = new List<StiChartConstantLines>();

            this.ConstantLines.Clear();
            
            // Reading from the highest index first restores list order. A zone added with the Add
            // button sits at the highest index, so it comes out first.
            for (int index = this.zoneContainerConstantLines.Controls.Count - 1; index >= 0; index--)
            {
                var zone = this.zoneContainerConstantLines.Controls[index] as StiChartConstantLinesZoneControl;
                this.ConstantLines.Add(zone.GetConstantLines());
            }
        }

        private void UpdateState()
        {
            // The move buttons follow the focused zone's index: index 0 disables Move Down, and
            // the last index disables Move Up. With 3 zones and focus at index 2, only Move Down
            // is enabled; with a single zone both are disabled.
            if (this.zoneContainerConstantLines.Controls.Count > 0 && this.zoneContainerConstantLines.FocusedControl != null)
            {
                var focusedItem = this.zoneContainerConstantLines.FocusedControl;
                int index = this.zoneContainerConstantLines.Controls.IndexOf(focusedItem);

                if (index == 0)
                    this.buttonMoveDown.Enabled = false;
                else
                    this.buttonMoveDown.Enabled = true;

                if (index == this.zoneContainerConstantLines.Controls.Count - 1)
                    this.buttonMoveUp.Enabled = false;
                else
                    this.buttonMoveUp.Enabled = true;
            }
            else
            {
                this.buttonMoveUp.Enabled = false;
                this.buttonMoveDown.Enabled = false;
            }

            this.buttonRemoveConstantLine.Enabled = this.zoneContainerConstantLines.FocusedControl != null;
        }

        private void UpdateStateGroupLines()
        {
            // The foreach cast expects every child to be a zone control. Separator lines show only
            // when there are at least two zones.
            foreach (StiChartConstantLinesZoneControl zone in this.zoneContainerConstantLines.Controls)
            {
                zone.groupLine.Visible = this.zoneContainerConstantLines.Controls.Count > 1;
            }
        }

        private void ButtonAddColor_Click(object sender, EventArgs e)
        {
            var zone = new StiChartConstantLinesZoneControl(this.report, new StiChartConstantLines());
            // The zone is appended without SetChildIndex, so it takes the highest index.
            this.zoneContainerConstantLines.Controls.Add(zone);
            this.UpdateState();
            this.UpdateStateGroupLines();
        }

        private void ButtonRemoveColor_Click(object sender, EventArgs e)
        {
            this.zoneContainerConstantLines.RemoveFocused();
            // Removal can leave one zone, so the group lines are refreshed as well as the buttons.
            this.UpdateState();
            this.UpdateStateGroupLines();
        }

        private void ButtonMoveUp_Click(object sender, EventArgs e)
        {
            this.zoneContainerConstantLines.MoveUpFocused();
            // Reordering leaves the zone count unchanged, so only the button states need
            // refreshing.
            this.UpdateState();
        }

        private void ButtonMoveDown_Click(object sender, EventArgs e)
        {
            this.zoneContainerConstantLines.MoveDownFocused();
            this.UpdateState();
        }

        private void ZoneContainerConstantLines_ChangeFocusedControl(object sender, EventArgs e)
        {
            this.UpdateState();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so Escape reaches the form before the
            // focused zone. It closes the form without filling the list.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // The list is filled before DialogResult is set, because setting it closes the modal
            // form. buttonOk has no DialogResult of its own.
            this.FillConstantLines();
            this.DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            // buttonCancel already carries DialogResult.Cancel, so the form closes with that
            // result and the list is left untouched.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The toolbar's Add and Remove items are wired to ButtonAddColor_Click
        /// and ButtonRemoveColor_Click, and the images and texts set here are replaced at run time
        /// by DoScaling and Localize.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(StiChartConstantLinesEditorForm));
            this.bar2 = new Bar();
            this.buttonAddConstantLine = new ButtonItem();
            this.buttonRemoveConstantLine = new ButtonItem();
            this.buttonMoveUp = new ButtonItem();
            this.buttonMoveDown = new ButtonItem();
            this.stiGroupLine1 = new StiGroupLine();
            this.buttonCancel = new Button();
            this.buttonOk = new Button();
            this.zoneContainerConstantLines = new StiZoneContainerControl();
            this.stiGroupLine2 = new StiGroupLine();
            ((ISupportInitialize)this.bar2).BeginInit();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar2
            // 
            this.bar2.AccessibleDescription = "bar2 (bar2)";
            this.bar2.AccessibleName = "bar2";
            this.bar2.AccessibleRole = AccessibleRole.ToolBar;
            this.bar2.BarType = eBarType.StatusBar;
            this.bar2.ColorScheme.ItemDesignTimeBorder = Color.FromArgb(255, 0, 0);
            this.bar2.ColorScheme.PanelBorder = Color.Red;
            this.bar2.Dock = DockStyle.Top;
            this.bar2.DockTabStripHeight = 50;
            this.bar2.Font = new Font("Segoe UI", 9f);
            this.bar2.Items.AddRange(new BaseItem[]
            {
                this.buttonAddConstantLine,
                this.buttonRemoveConstantLine,
                this.buttonMoveUp,
                this.buttonMoveDown
            });
            this.bar2.Location = new Point(0, 0);
            this.bar2.MinimumSize = new Size(0, 30);
            this.bar2.Name = "bar2";
            this.bar2.PaddingLeft = 5;
            this.bar2.PaddingTop = 5;
            this.bar2.RoundCorners = false;
            this.bar2.SingleLineColor = Color.Empty;
            this.bar2.Size = new Size(306, 35);
            this.bar2.Stretch = true;
            this.bar2.Style = eDotNetBarStyle.Metro;
            this.bar2.TabIndex = 67;
            this.bar2.TabStop = false;
            this.bar2.Text = "bar2";
            // 
            // buttonAddConstantLine
            // 
            this.buttonAddConstantLine.ButtonStyle = eButtonStyle.ImageAndText;
            this.buttonAddConstantLine.ForeColor = SystemColors.ControlText;
            this.buttonAddConstantLine.Image = (Image)resources.GetObject("buttonAddConstantLine.Image");
            this.buttonAddConstantLine.ImagePaddingHorizontal = 16;
            this.buttonAddConstantLine.ImagePaddingVertical = 12;
            this.buttonAddConstantLine.Name = "buttonAddConstantLine";
            this.buttonAddConstantLine.Text = "Add";
            this.buttonAddConstantLine.Click += new EventHandler(this.ButtonAddColor_Click);
            // 
            // buttonRemoveConstantLine
            // 
            this.buttonRemoveConstantLine.ButtonStyle = eButtonStyle.ImageAndText;
            this.buttonRemoveConstantLine.ForeColor = SystemColors.ControlText;
            this.buttonRemoveConstantLine.Image = (Image)resources.GetObject("buttonRemoveConstantLine.Image");
            this.buttonRemoveConstantLine.ImagePaddingHorizontal = 16;
            this.buttonRemoveConstantLine.ImagePaddingVertical = 12;
            this.buttonRemoveConstantLine.Name = "buttonRemoveConstantLine";
            this.buttonRemoveConstantLine.Text = "Remove";
            this.buttonRemoveConstantLine.Click += new EventHandler(this.ButtonRemoveColor_Click);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.Image = (Image)resources.GetObject("buttonMoveUp.Image");
            this.buttonMoveUp.ImageIndex = 2;
            this.buttonMoveUp.ImagePaddingHorizontal = 16;
            this.buttonMoveUp.ImagePaddingVertical = 12;
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Text = "buttonItem3";
            this.buttonMoveUp.Click += new EventHandler(this.ButtonMoveUp_Click);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.Image = (Image)resources.GetObject("buttonMoveDown.Image");
            this.buttonMoveDown.ImageIndex = 3;
            this.buttonMoveDown.ImagePaddingHorizontal = 16;
            this.buttonMoveDown.ImagePaddingVertical = 12;
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Text = "buttonItem4";
            this.buttonMoveDown.Click += new EventHandler(this.ButtonMoveDown_Click);
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.BackColor = Color.White;
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Dock = DockStyle.Bottom;
            this.stiGroupLine1.LinePosition = StiLinePosition.Top;
            this.stiGroupLine1.LineStyle = StiLineStyle.Solid;
            this.stiGroupLine1.Location = new Point(0, 424);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new Size(306, 46);
            this.stiGroupLine1.TabIndex = 68;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(219, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 24);
            this.buttonCancel.TabIndex = 63;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.This_CancelClick);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOk.Location = new Point(138, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 24);
            this.buttonOk.TabIndex = 62;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.This_OkClick);
            // 
            // zoneContainerConstantLines
            // 
            this.zoneContainerConstantLines.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.zoneContainerConstantLines.AutoScroll = true;
            this.zoneContainerConstantLines.BackColor = Color.White;
            this.zoneContainerConstantLines.Location = new Point(12, 49);
            this.zoneContainerConstantLines.Margin = new Padding(2, 2, 2, 2);
            this.zoneContainerConstantLines.Name = "zoneContainerConstantLines";
            this.zoneContainerConstantLines.Padding = new Padding(2);
            this.zoneContainerConstantLines.ShowBorder = false;
            this.zoneContainerConstantLines.Size = new Size(280, 361);
            this.zoneContainerConstantLines.TabIndex = 69;
            this.zoneContainerConstantLines.ChangeFocusedControl += new EventHandler(this.ZoneContainerConstantLines_ChangeFocusedControl);
            // 
            // stiGroupLine2
            // 
            this.stiGroupLine2.BackColor = Color.FromArgb(250, 250, 250);
            this.stiGroupLine2.Dock = DockStyle.Top;
            this.stiGroupLine2.LinePosition = StiLinePosition.Bottom;
            this.stiGroupLine2.LineStyle = StiLineStyle.Solid;
            this.stiGroupLine2.Location = new Point(0, 35);
            this.stiGroupLine2.Name = "stiGroupLine2";
            this.stiGroupLine2.Size = new Size(306, 2);
            this.stiGroupLine2.TabIndex = 70;
            // 
            // StiChartConstantLinesEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(306, 470);
            this.Controls.Add(this.stiGroupLine2);
            this.Controls.Add(this.zoneContainerConstantLines);
            this.Controls.Add(this.stiGroupLine1);
            this.Controls.Add(this.bar2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(295, 391);
            this.Name = "StiChartConstantLinesEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Constants Lines";
            this.KeyDown += new KeyEventHandler(this.This_KeyDown);
            ((ISupportInitialize)this.bar2).EndInit();
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
