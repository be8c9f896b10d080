/*
 * Edits a dashboard's width, height and content alignment from a small designer dialog. The
 * constructor records the designer's last undo key and fills the controls from the dashboard. Size
 * edits are applied right away by ResizeDashboard whenever a size box loses focus or Enter is
 * pressed, and each applied edit rebuilds the designer's view. The two spacing buttons measure the
 * components, write the fitted size into a box and apply it. On OK the scale setting is saved and
 * any pending edit is applied; on any other result the designer is undone back to the recorded
 * key.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Dashboard.Helper;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Dashboard.Design.Editors
{
    using StiDashboard = Stimulsoft.Dashboard.Components.StiDashboard;
    using StiCheckBox = Stimulsoft.Controls.StiCheckBox;

    /// <summary>
    /// Provides a way to use the special inplace editor form for different designer's tasks.
    /// </summary>
    public class StiDashboardEditorForm : StiElementEditorForm
    {
        #region Fields

        /// <summary>
        /// Undo key taken when the form opens; closing without OK undoes the designer back to this
        /// key, which discards size edits already applied while the form was open.
        /// </summary>
        private string cancelUndoRedoKey;
        protected bool textLock;
        private StiDashboard dashboard;
        /// <summary>
        /// Box text at the last focus entry or the last applied edit; ResizeDashboard only applies
        /// a box whose text differs from this, so leaving an unchanged box does not rebuild the
        /// report.
        /// </summary>
        private string prevWidth;
        private string prevHeight;
        #endregion

        #region Properties
        /// <summary>
        /// Resolved through dashboard, report and designer each time; it is null if any link is
        /// null or the control is not a StiDesignerControl.
        /// </summary>
        internal override StiDesignerControl Designer => this.dashboard?.Report?.Designer?.DesignerControl as StiDesignerControl;

        public override bool AllowResize => false;

        #endregion

        #region Methods
        /// <summary>
        /// Fixes both size boxes at 20 scaled pixels with AutoSize off and swaps the button images
        /// for extra-small ones, replacing the images set in InitializeComponent.
        /// </summary>
        public override void DoScaling()
        {
            textBoxWidth.AutoSize = false;
            textBoxWidth.Size = new System.Drawing.Size(textBoxWidth.Width, StiScaleUI.I(20));

            textBoxHeight.AutoSize = false;
            textBoxHeight.Size = new System.Drawing.Size(textBoxHeight.Width, StiScaleUI.I(20));

            buttonMakeHorizontalSpacingEqual.Image = StiReportDesignImages.Layout.MakeHorizontalSpacingEqual(StiImageSize.ExtraSmall, true);
            buttonMakeVerticalSpacingEqual.Image = StiReportDesignImages.Layout.MakeVerticalSpacingEqual(StiImageSize.ExtraSmall, true);
        }

        /// <summary>
        /// Halves round away from zero, so 2.5 gives 3 and -2.5 gives -3, where default banker's
        /// rounding would give 2 and -2.
        /// </summary>
        internal static double Round(double value)
        {
            return Math.Round(value, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Each field is rounded on its own and Width is not recomputed from rounded edges, so Left
        /// 0.5 and Width 1.5 become Left 1 and Width 2.
        /// </summary>
        internal static RectangleD Round(RectangleD rect)
        {
            return new RectangleD(Round(rect.Left), Round(rect.Top), Round(rect.Width), Round(rect.Height));
        }

        /// <summary>
        /// Old size is captured before any change so that scaling can map from it. Text that does
        /// not parse is skipped and left as typed, and the dashboard keeps its size. allowRescale
        /// is false when the size comes from the spacing buttons.
        /// </summary>
        private void ResizeDashboard(bool allowRescale)
        {
            var update = false;

            double oldWidth = this.dashboard.Width;
            double oldHeight = this.dashboard.Height;

            if ((prevWidth != textBoxWidth.Text) && double.TryParse(textBoxWidth.Text, out var width))
            {
                // Clamped to 50..10000, so "20" becomes 50 and "12000" becomes 10000.
                width = Math.Max(50, width);
                width = Math.Min(10000, width);

                // Writing the clamped value back and storing it as prevWidth makes the next call
                // see no change.
                textBoxWidth.Text = width.ToString();

                this.dashboard.Width = width;
                prevWidth = textBoxWidth.Text;

                update = true;
            }

            if ((prevHeight != textBoxHeight.Text) && double.TryParse(textBoxHeight.Text, out var height))
            {
                height = Math.Max(50, height);
                height = Math.Min(10000, height);

                textBoxHeight.Text = height.ToString();

                this.dashboard.Height = height;
                prevHeight = textBoxHeight.Text;

                update = true;
            }

            // The rebuild runs whether or not content is scaled. Place is then given the old
            // dimensions while the dashboard already holds the new ones.
            if (update)
            {
                ((StiDesignerControl)this.dashboard.Report.Designer.DesignerControl)?.Builder.BuildReport(true);

                if (checkBoxScaleContent.Checked && allowRescale)
                {
                    StiDashboardSizeHelper.Place(this.dashboard, oldWidth, oldHeight);
                }
            }
        }

        /// <summary>
        /// These localized strings are both the combo items and the keys used to map the selected
        /// text back to an enum value, so the two must stay identical.
        /// </summary>
        private string LocAlignmentLeft => Loc.GetEnum("StiDashboardContentAlignmentLeft");

        private string LocAlignmentCenter => Loc.GetEnum("StiDashboardContentAlignmentCenter");

        private string LocAlignmentRight => Loc.GetEnum("StiDashboardContentAlignmentRight");

        private string LocAlignmentStretchX => Loc.GetEnum("StiDashboardContentAlignmentStretchX");

        private string LocAlignmentStretchXY => Loc.GetEnum("StiDashboardContentAlignmentStretchXY");

        /// <summary>
        /// Refilling the combo keeps the selected index, so items must be added in the same order
        /// each time. During construction the index is still -1 here.
        /// </summary>
        private void LocalizeInternal()
        {
            this.Text = StiLocalization.Get("Components", "StiDashboard");

            buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            labelWidth.Text = Loc.GetMain("Width");
            labelHeight.Text = Loc.GetMain("Height");
            checkBoxScaleContent.Text = StiLocalization.Get("FormPageSetup", "ScaleContent");
            labelContentAlignment.Text = Loc.GetMain("ContentAlignment");

            this.toolTip.SetToolTip(this.buttonMakeHorizontalSpacingEqual, Loc.Get("Toolbars", "MakeHorizontalSpacingEqual"));
            this.toolTip.SetToolTip(this.buttonMakeVerticalSpacingEqual, Loc.Get("Toolbars", "MakeVerticalSpacingEqual"));

            comboBoxContentAlignment.BeginUpdate();
            var selectedIndex = comboBoxContentAlignment.SelectedIndex;
            comboBoxContentAlignment.Items.Clear();
            comboBoxContentAlignment.Items.Add(LocAlignmentLeft);
            comboBoxContentAlignment.Items.Add(LocAlignmentCenter);
            comboBoxContentAlignment.Items.Add(LocAlignmentRight);
            comboBoxContentAlignment.Items.Add(LocAlignmentStretchX);
            comboBoxContentAlignment.Items.Add(LocAlignmentStretchXY);
            comboBoxContentAlignment.SelectedIndex = selectedIndex;
            comboBoxContentAlignment.EndUpdate();
        }
        #endregion

        #region Events
        /// <summary>
        /// The shared lock and the IsFormClosed flag make the closing logic run once, even if
        /// closing is reached twice.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            lock (StiInplaceEditorForm.FormClosingObject)
            {
                if (IsFormClosed) return;
                IsFormClosed = true;

                if (DialogResult == DialogResult.OK)
                {
                    // The settings are loaded before setting the value so that other stored
                    // settings survive the save.
                    StiSettings.Load();
                    StiSettings.Set(this.Name, "ScaleContent", checkBoxScaleContent.Checked);
                    StiSettings.Save();

                    // Applies an edit typed into a box that never lost focus before OK was
                    // pressed.
                    ResizeDashboard(true);
                }
                else
                {
                    StiActions.Clipboard.InvokeUndoToSpecificKey(this.Designer, this.cancelUndoRedoKey, false);
                }
            }
        }

        /// <summary>
        /// Restores the scale choice stored under the form's Name; it defaults to true when nothing
        /// is stored.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            StiSettings.Load();
            checkBoxScaleContent.Checked = StiSettings.GetBool(this.Name, "ScaleContent", true);
        }
        #endregion
        #region Handlers
        /// <summary>
        /// Both buttons only close the form; the DialogResult each one carries decides between
        /// applying and undoing in OnFormClosed.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            Close();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Dashboard.DashboardSize);
        }

        /// <summary>
        /// Both boxes share this handler, so both baselines are taken whichever box gains focus.
        /// </summary>
        private void TextBoxSize_Enter(object sender, EventArgs e)
        {
            this.prevWidth = textBoxWidth.Text;
            this.prevHeight = textBoxHeight.Text;
        }

        /// <summary>
        /// Applies the edit, then reactivates the form, which rebuilding the designer may have left
        /// inactive.
        /// </summary>
        private void TextBoxSize_Leave(object sender, EventArgs e)
        {
            ResizeDashboard(true);
            Activate();
        }

        /// <summary>
        /// Enter applies the edit at once, then returns focus to the same box so editing can
        /// continue.
        /// </summary>
        private void TextBoxSize_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ResizeDashboard(true);

                var textBox = sender as TextBox;
                if (textBox != null)
                {
                    Activate();
                    textBox.Focus();
                }
            }
        }

        /// <summary>
        /// Fits the width to the components, leaving a right margin equal to the left offset. For
        /// example, with a left edge of 20 and a right edge of 300, the width becomes 320 before
        /// grid alignment. A negative left edge counts as 0, so no margin is added. Content is not
        /// rescaled because the size is derived from the current layout.
        /// </summary>
        private void ButtonMakeHorizontalSpacingEqual_Click(object sender, EventArgs e)
        {
            if (this.dashboard.Components.Count == 0) return;

            // The query is lazy, so Min and Max each enumerate it and each call GetPaintRectangle
            // again.
            var rects = this.dashboard.Components.ToList().Select(c => Round(c.GetPaintRectangle(false, false)));
            double left = rects.Min(r => r.Left);
            double right = rects.Max(r => r.Right);
            if (left < 0) left = 0;
            right += left;

            base.SuspendLayout();

            // Snaps to the report grid only when the report's AlignToGrid is set. If the result
            // equals prevWidth, ResizeDashboard makes no change.
            textBoxWidth.Text = StiAlignHelper.AlignToGrid(right,
                this.dashboard.Report.Info.GridSize,
                this.dashboard.Report.Info.AlignToGrid).ToString();
            ResizeDashboard(false);

            textBoxWidth.Focus();

            Activate();
            base.ResumeLayout();
        }

        /// <summary>
        /// Vertical counterpart of the horizontal fit. For example, a top of 10 and a bottom of 400
        /// give a height of 410 before grid alignment.
        /// </summary>
        private void ButtonMakeVerticalSpacingEqual_Click(object sender, EventArgs e)
        {
            if (this.dashboard.Components.Count == 0) return;

            var rects = this.dashboard.Components.ToList().Select(c => Round(c.GetPaintRectangle(false, false)));
            double top = rects.Min(r => r.Top);
            double bottom = rects.Max(r => r.Bottom);
            if (top < 0) top = 0;
            bottom += top;

            base.SuspendLayout();

            textBoxHeight.Text = StiAlignHelper.AlignToGrid(bottom,
                this.dashboard.Report.Info.GridSize,
                this.dashboard.Report.Info.AlignToGrid).ToString();
            ResizeDashboard(false);

            textBoxHeight.Focus();

            Activate();
            base.ResumeLayout();
        }

        /// <summary>
        /// The alignment is written to the dashboard as soon as the selection changes. A null or
        /// unmatched selection leaves it unchanged.
        /// </summary>
        private void ComboBoxContentAlignment_SelectedIndexChanged(object sender, EventArgs e)
        {
            var alignment = comboBoxContentAlignment.SelectedItem as string;

            if (alignment == LocAlignmentLeft) this.dashboard.ContentAlignment = StiDashboardContentAlignment.Left;
            else if (alignment == LocAlignmentCenter) this.dashboard.ContentAlignment = StiDashboardContentAlignment.Center;
            else if (alignment == LocAlignmentRight) this.dashboard.ContentAlignment = StiDashboardContentAlignment.Right;
            else if (alignment == LocAlignmentStretchX) this.dashboard.ContentAlignment = StiDashboardContentAlignment.StretchX;
            else if (alignment == LocAlignmentStretchXY) this.dashboard.ContentAlignment = StiDashboardContentAlignment.StretchXY;
        }
        #endregion

        /// <summary>
        /// components owns the tooltip created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every handler. OK and Cancel carry their DialogResult, and
        /// buttonOk is the form's AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiDashboardEditorForm));
            toolTip = new System.Windows.Forms.ToolTip(components);
            groupAlignmentPanel = new Stimulsoft.Controls.StiGroupPanel();
            comboBoxContentAlignment = new Stimulsoft.Controls.StiComboBox();
            labelContentAlignment = new Stimulsoft.Controls.StiLabel();
            groupButtonsPanel = new Stimulsoft.Controls.StiButtonPanel();
            buttonOk = new Stimulsoft.Controls.StiButton();
            separatorButtons = new Stimulsoft.Controls.StiToolButton();
            buttonCancel = new Stimulsoft.Controls.StiButton();
            buttonMakeVerticalSpacingEqual = new Stimulsoft.Controls.StiOperationButton();
            buttonMakeHorizontalSpacingEqual = new Stimulsoft.Controls.StiOperationButton();
            checkBoxScaleContent = new Stimulsoft.Controls.StiCheckBox();
            textBoxHeight = new Stimulsoft.Controls.StiTextBox();
            labelHeight = new Stimulsoft.Controls.StiLabel();
            labelWidth = new Stimulsoft.Controls.StiLabel();
            textBoxWidth = new Stimulsoft.Controls.StiTextBox();
            groupAlignmentPanel.SuspendLayout();
            groupButtonsPanel.SuspendLayout();
            SuspendLayout();
            // 
            // groupAlignmentPanel
            // 
            groupAlignmentPanel.Controls.Add(comboBoxContentAlignment);
            groupAlignmentPanel.Controls.Add(labelContentAlignment);
            groupAlignmentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            groupAlignmentPanel.Location = new System.Drawing.Point(0, 111);
            groupAlignmentPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            groupAlignmentPanel.Name = "groupAlignmentPanel";
            groupAlignmentPanel.Size = new System.Drawing.Size(360, 50);
            groupAlignmentPanel.TabIndex = 5;
            // 
            // comboBoxContentAlignment
            // 
            comboBoxContentAlignment.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            comboBoxContentAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxContentAlignment.DropDownWidth = 200;
            comboBoxContentAlignment.Location = new System.Drawing.Point(147, 12);
            comboBoxContentAlignment.Name = "comboBoxContentAlignment";
            comboBoxContentAlignment.Size = new System.Drawing.Size(149, 24);
            comboBoxContentAlignment.TabIndex = 0;
            comboBoxContentAlignment.SelectedIndexChanged += ComboBoxContentAlignment_SelectedIndexChanged;
            // 
            // labelContentAlignment
            // 
            labelContentAlignment.Location = new System.Drawing.Point(12, 16);
            labelContentAlignment.Name = "labelContentAlignment";
            labelContentAlignment.Size = new System.Drawing.Size(129, 17);
            labelContentAlignment.TabIndex = 9;
            labelContentAlignment.Text = "Content Alignment";
            labelContentAlignment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupButtonsPanel
            // 
            groupButtonsPanel.Controls.Add(buttonOk);
            groupButtonsPanel.Controls.Add(separatorButtons);
            groupButtonsPanel.Controls.Add(buttonCancel);
            groupButtonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            groupButtonsPanel.Location = new System.Drawing.Point(0, 161);
            groupButtonsPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            groupButtonsPanel.Name = "groupButtonsPanel";
            groupButtonsPanel.Size = new System.Drawing.Size(360, 50);
            groupButtonsPanel.TabIndex = 6;
            // 
            // buttonOk
            // 
            buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            buttonOk.Location = new System.Drawing.Point(190, 12);
            buttonOk.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(75, 26);
            buttonOk.TabIndex = 0;
            buttonOk.Text = "Ok";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += This_OkClick;
            // 
            // separatorButtons
            // 
            separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            separatorButtons.Location = new System.Drawing.Point(265, 12);
            separatorButtons.Name = "separatorButtons";
            separatorButtons.Size = new System.Drawing.Size(8, 26);
            separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            separatorButtons.TabIndex = 10;
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            buttonCancel.Location = new System.Drawing.Point(273, 12);
            buttonCancel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 26);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += This_CancelClick;
            // 
            // buttonMakeVerticalSpacingEqual
            // 
            buttonMakeVerticalSpacingEqual.Image = (System.Drawing.Image)resources.GetObject("buttonMakeVerticalSpacingEqual.Image");
            buttonMakeVerticalSpacingEqual.Location = new System.Drawing.Point(272, 44);
            buttonMakeVerticalSpacingEqual.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            buttonMakeVerticalSpacingEqual.Name = "buttonMakeVerticalSpacingEqual";
            buttonMakeVerticalSpacingEqual.Size = new System.Drawing.Size(24, 24);
            buttonMakeVerticalSpacingEqual.TabIndex = 3;
            buttonMakeVerticalSpacingEqual.TabStop = false;
            buttonMakeVerticalSpacingEqual.UseVisualStyleBackColor = true;
            buttonMakeVerticalSpacingEqual.Click += ButtonMakeVerticalSpacingEqual_Click;
            // 
            // buttonMakeHorizontalSpacingEqual
            // 
            buttonMakeHorizontalSpacingEqual.Image = (System.Drawing.Image)resources.GetObject("buttonMakeHorizontalSpacingEqual.Image");
            buttonMakeHorizontalSpacingEqual.Location = new System.Drawing.Point(272, 12);
            buttonMakeHorizontalSpacingEqual.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            buttonMakeHorizontalSpacingEqual.Name = "buttonMakeHorizontalSpacingEqual";
            buttonMakeHorizontalSpacingEqual.Size = new System.Drawing.Size(24, 24);
            buttonMakeHorizontalSpacingEqual.TabIndex = 1;
            buttonMakeHorizontalSpacingEqual.TabStop = false;
            buttonMakeHorizontalSpacingEqual.UseVisualStyleBackColor = true;
            buttonMakeHorizontalSpacingEqual.Click += ButtonMakeHorizontalSpacingEqual_Click;
            // 
            // checkBoxScaleContent
            // 
            checkBoxScaleContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            checkBoxScaleContent.AutoEllipsis = true;
            checkBoxScaleContent.Checked = true;
            checkBoxScaleContent.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBoxScaleContent.Location = new System.Drawing.Point(147, 76);
            checkBoxScaleContent.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            checkBoxScaleContent.Name = "checkBoxScaleContent";
            checkBoxScaleContent.Size = new System.Drawing.Size(200, 24);
            checkBoxScaleContent.TabIndex = 4;
            checkBoxScaleContent.Text = "Scale Content";
            // 
            // textBoxHeight
            // 
            textBoxHeight.Location = new System.Drawing.Point(147, 44);
            textBoxHeight.Name = "textBoxHeight";
            textBoxHeight.Size = new System.Drawing.Size(120, 24);
            textBoxHeight.TabIndex = 2;
            textBoxHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            textBoxHeight.Enter += TextBoxSize_Enter;
            textBoxHeight.KeyDown += TextBoxSize_KeyDown;
            textBoxHeight.Leave += TextBoxSize_Leave;
            // 
            // labelHeight
            // 
            labelHeight.Location = new System.Drawing.Point(12, 44);
            labelHeight.Name = "labelHeight";
            labelHeight.Size = new System.Drawing.Size(98, 23);
            labelHeight.TabIndex = 4;
            labelHeight.Text = "Height";
            labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelWidth
            // 
            labelWidth.Location = new System.Drawing.Point(12, 12);
            labelWidth.Name = "labelWidth";
            labelWidth.Size = new System.Drawing.Size(98, 25);
            labelWidth.TabIndex = 3;
            labelWidth.Text = "Width";
            labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxWidth
            // 
            textBoxWidth.Location = new System.Drawing.Point(147, 12);
            textBoxWidth.Name = "textBoxWidth";
            textBoxWidth.Size = new System.Drawing.Size(120, 24);
            textBoxWidth.TabIndex = 0;
            textBoxWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            textBoxWidth.Enter += TextBoxSize_Enter;
            textBoxWidth.KeyDown += TextBoxSize_KeyDown;
            textBoxWidth.Leave += TextBoxSize_Leave;
            // 
            // StiDashboardEditorForm
            // 
            AcceptButton = buttonOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(360, 211);
            Controls.Add(groupAlignmentPanel);
            Controls.Add(groupButtonsPanel);
            Controls.Add(buttonMakeVerticalSpacingEqual);
            Controls.Add(buttonMakeHorizontalSpacingEqual);
            Controls.Add(checkBoxScaleContent);
            Controls.Add(textBoxHeight);
            Controls.Add(labelHeight);
            Controls.Add(labelWidth);
            Controls.Add(textBoxWidth);
            Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            Name = "StiDashboardEditorForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Dashboard";
            HelpButtonClicked += This_HelpButtonClicked;
            groupAlignmentPanel.ResumeLayout(false);
            groupButtonsPanel.ResumeLayout(false);
            groupButtonsPanel.PerformLayout();
            ResumeLayout(false);
        }

        private IContainer components;
        private ToolTip toolTip;
        private StiTextBox textBoxHeight;
        private StiLabel labelHeight;
        private StiLabel labelWidth;
        private StiTextBox textBoxWidth;
        private StiCheckBox checkBoxScaleContent;
        private StiOperationButton buttonMakeHorizontalSpacingEqual;
        private StiOperationButton buttonMakeVerticalSpacingEqual;
        private StiComboBox comboBoxContentAlignment;
        private StiLabel labelContentAlignment;
        private StiButtonPanel groupButtonsPanel;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiGroupPanel groupAlignmentPanel;
        private StiToolButton separatorButtons;

        #region Constructors
        /// <summary>
        /// The order matters: the alignment strings must be in the combo before SelectedItem can
        /// match them, and the undo key must be read before any edit is made.
        /// </summary>
        public StiDashboardEditorForm(StiDashboard dashboard)
        {
            InitializeComponent();

            if (StiOptions.Appearance.ShowFormsHelp)
                HelpButton = true;

            // Stops before the dashboard is touched when the form is opened by the forms designer.
            if (DesignMode) return;

            this.dashboard = dashboard;
            // Needs the dashboard to be open in a StiDesignerControl, because Designer is
            // dereferenced without a null check.
            this.cancelUndoRedoKey = Designer.UndoRedo.GetLastUndoKey();

            LocalizeInternal();

            textBoxWidth.Text = dashboard.Width.ToString();
            textBoxHeight.Text = dashboard.Height.ToString();

            // Setting SelectedItem raises SelectedIndexChanged, which writes the same alignment
            // back to the dashboard.
            if (dashboard.ContentAlignment == StiDashboardContentAlignment.Left) comboBoxContentAlignment.SelectedItem = LocAlignmentLeft;
            else if (dashboard.ContentAlignment == StiDashboardContentAlignment.Center) comboBoxContentAlignment.SelectedItem = LocAlignmentCenter;
            else if (dashboard.ContentAlignment == StiDashboardContentAlignment.Right) comboBoxContentAlignment.SelectedItem = LocAlignmentRight;
            else if (dashboard.ContentAlignment == StiDashboardContentAlignment.StretchX) comboBoxContentAlignment.SelectedItem = LocAlignmentStretchX;
            else if (dashboard.ContentAlignment == StiDashboardContentAlignment.StretchXY) comboBoxContentAlignment.SelectedItem = LocAlignmentStretchXY;

            // Runs last, after the controls have been created and filled.
            DoScaling();
        }
        #endregion
    }
}
