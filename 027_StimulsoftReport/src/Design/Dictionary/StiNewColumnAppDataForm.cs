/*
 * Shows a dialog that collects a column definition (name, type, size and whether nulls are
 * allowed) and asks an apps database source to create that column in one table over one
 * connection. The constructor fills the type list from the enum and sets the defaults: String,
 * size 255 and nulls allowed. On Load the editing panels are enabled and the client height is
 * fitted to the visible panels. Ok builds `Column`, awaits `CreateColumnAsync` with the stored
 * table key and connection id, and sets an OK result only if no error came back and the form was
 * not closed in the meantime.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiNewColumnAppDataForm : StiForm
    {
        #region Fields
        private StiAppsDbSource dataSource;
        private string tableKey;
        private string connectionId;

        /// <summary>
        /// Set by the FormClosed handler and read after the create call returns, so a form closed
        /// during the request is not given a DialogResult.
        /// </summary>
        private bool isClosed;

        private IContainer components;
        private ErrorProvider errorProvider;
        private ControlContainerItem controlContainerItem2;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiButtonPanel groupButtons;
        private ToolTip toolTip1;
        private StiToolButton separatorButtons;
        private StiPanel panelMain;
        private StiPanel panelName;
        private StiTextBox textBoxName;
        private StiLabel labelName;
        private StiPanel panelType;
        private StiComboBox comboBoxType;
        private StiLabel labelType;
        private StiPanel panelSize;
        private StiNumericUpDown numericSize;
        private StiLabel stiLabel1;
        private StiCheckBox checkBoxSizeMax;
        private StiPanel panelAllowNulls;
        private StiCheckBox checkBoxAllowNulls;
        private StiPanel panelSystem;
        private StiRedLabel labelSystem;
        private StiToolButton stiToolButton1;
        private CircularProgress progress;
        #endregion

        #region Properties
        /// <summary>
        /// Assigned in the Ok handler before the create call, so it holds the last attempted column
        /// even when creation failed; callers should also check DialogResult.
        /// </summary>
        public StiAppsColumn Column { get; private set; }
        #endregion

        #region Methods
        private void Localize()
        {
            Text = "Add Column";
        }

        private void DoTheming()
        {
            progress.BackColor = StiUX.Background;
            progress.ProgressColor = StiUX.Accent;
        }

        private void CalcullateHeight()
        {
            // Only children whose Visible is true are summed, so hidden panels such as the system
            // panel or the size panel for non-string types add no height.
            var height = panelMain.Controls.Cast<Control>().Where(x => x.Visible).Sum(x => x.Height);
            height += groupButtons.Height;

            ClientSize = new System.Drawing.Size(ClientSize.Width, height);
        }

        private void Build()
        {
            panelAllowNulls.Enabled = true;
            panelSize.Enabled = true;
            panelType.Enabled = true;
            panelName.Enabled = true;

            CalcullateHeight();
        }
        #endregion

        #region Handlers
        public StiNewColumnAppDataForm(StiAppsDbSource dataSource, string tableKey, string connectionId, string newColumnName)
        {
            this.InitializeNetCoreFont();
            DoubleBuffered = true;

            InitializeComponent();

            if (Report.StiOptions.Designer.DesignerIcon != null) Icon = Report.StiOptions.Designer.DesignerIcon;
            else if (!DesignMode) Icon = StiAppIcons.GetIcon();

            this.dataSource = dataSource;
            this.tableKey = tableKey;
            this.connectionId = connectionId;

            // Shrinks the form by the system panel's height before hiding it, so its space is not
            // left empty.
            Height -= panelSystem.Height;
            panelSystem.Visible = false;

            var types = Enum.GetValues(typeof(StiAppsColumnType));
            foreach (StiAppsColumnType type in types)
            {
                this.comboBoxType.Items.Add(type);
            }

            // Hooked before SelectedItem is set below, so selecting String at once runs the
            // handler and shows the size panel.
            this.comboBoxType.SelectedIndexChanged += ComboBoxType_SelectedIndexChanged;

            this.textBoxName.Text = newColumnName;
            this.comboBoxType.SelectedItem = StiAppsColumnType.String;
            this.numericSize.Value = 255;
            this.checkBoxAllowNulls.Checked = true;

            Localize();
            DoTheming();

            Load += This_Load;
        }

        private void This_Load(object sender, EventArgs e)
        {
            // Unsubscribes so the build runs for the first Load only.
            Load -= This_Load;

            Build();
            CalcullateHeight();
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            isClosed = true;
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Designer.DictionaryVariables);
        }

        private async void This_OkClick(object sender, EventArgs e)
        {
            // Disabled while the request runs so a second click cannot start a duplicate create;
            // it is re-enabled only when an error comes back.
            this.buttonOk.Enabled = false;

            Column = new StiAppsColumn(this.textBoxName.Text, (StiAppsColumnType)comboBoxType.SelectedItem)
            {
                IsNull = this.checkBoxAllowNulls.Checked
            };

            if (Column.Type == StiAppsColumnType.String)
            {
                // Max stores int.MaxValue; otherwise the value is clamped to the int range,
                // because the numeric control's maximum is far above it (300 stays 300). Size is
                // set for String columns only.
                if (this.checkBoxSizeMax.Checked) Column.Size = int.MaxValue;
                else Column.Size = (int)Math.Min(this.numericSize.Value, int.MaxValue);
            }

            this.progress.Visible = true;
            this.progress.IsRunning = true;
            // Awaited on the UI thread; a non-null result is treated as an error message and shown
            // to the user.
            var error = await dataSource.CreateColumnAsync(tableKey, connectionId, Column);
            this.progress.Visible = false;
            this.progress.IsRunning = false;

            if (error != null)
            {
                this.buttonOk.Enabled = true;
                StiMessageBox.Show(this, error, "Error");
                return;
            }

            if (isClosed) return;

            // Setting DialogResult on a modal form closes it and reports OK to the caller.
            DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }

        private void CheckBoxSizeMax_CheckedChanged(object sender, EventArgs e)
        {
            // The number is ignored when Max is checked, so it is greyed out.
            this.numericSize.Enabled = !this.checkBoxSizeMax.Checked;
        }

        private void ComboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxType.SelectedItem is null) return;

            var type = (StiAppsColumnType) comboBoxType.SelectedItem;
            // Size applies only to String columns, and the height is refitted after the panel is
            // shown or hidden.
            panelSize.Visible = type == StiAppsColumnType.String;
            CalcullateHeight();
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Panels docked Top stack with the last added at the top, so the name panel comes first.
        /// Ok has no DialogResult of its own and leaves that to its handler, while Cancel's Cancel
        /// result closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.controlContainerItem2 = new ControlContainerItem();
            this.errorProvider = new ErrorProvider(this.components);
            this.toolTip1 = new ToolTip(this.components);
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.groupButtons = new StiButtonPanel();
            this.progress = new CircularProgress();
            this.stiToolButton1 = new StiToolButton();
            this.separatorButtons = new StiToolButton();
            this.panelMain = new StiPanel();
            this.panelSystem = new StiPanel();
            this.labelSystem = new StiRedLabel();
            this.panelAllowNulls = new StiPanel();
            this.checkBoxAllowNulls = new StiCheckBox();
            this.panelSize = new StiPanel();
            this.checkBoxSizeMax = new StiCheckBox();
            this.numericSize = new StiNumericUpDown();
            this.stiLabel1 = new StiLabel();
            this.panelType = new StiPanel();
            this.comboBoxType = new StiComboBox();
            this.labelType = new StiLabel();
            this.panelName = new StiPanel();
            this.textBoxName = new StiTextBox();
            this.labelName = new StiLabel();
            ((ISupportInitialize)this.errorProvider).BeginInit();
            this.groupButtons.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelSystem.SuspendLayout();
            this.panelAllowNulls.SuspendLayout();
            this.panelSize.SuspendLayout();
            ((ISupportInitialize)this.numericSize).BeginInit();
            this.panelType.SuspendLayout();
            this.panelName.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlContainerItem2
            // 
            this.controlContainerItem2.AllowItemResize = false;
            this.controlContainerItem2.GlobalItem = false;
            this.controlContainerItem2.MenuVisibility = eMenuVisibility.VisibleAlways;
            this.controlContainerItem2.Name = "controlContainerItem2";
            this.controlContainerItem2.ThemeAware = true;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            this.errorProvider.Icon = StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new Point(264, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.This_OkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new Point(347, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.This_CancelClick);
            // 
            // groupButtons
            // 
            this.groupButtons.Controls.Add(this.progress);
            this.groupButtons.Controls.Add(this.stiToolButton1);
            this.groupButtons.Controls.Add(this.buttonOk);
            this.groupButtons.Controls.Add(this.separatorButtons);
            this.groupButtons.Controls.Add(this.buttonCancel);
            this.groupButtons.Dock = DockStyle.Bottom;
            this.groupButtons.Location = new Point(0, 193);
            this.groupButtons.Name = "groupButtons";
            this.groupButtons.Size = new Size(434, 50);
            this.groupButtons.TabIndex = 1;
            // 
            // progress
            // 
            this.progress.BackgroundStyle.CornerType = eCornerType.Square;
            this.progress.Dock = DockStyle.Right;
            this.progress.Location = new Point(232, 12);
            this.progress.Margin = new Padding(6);
            this.progress.Name = "progress";
            this.progress.ProgressBarType = eCircularProgressType.Donut;
            this.progress.Size = new Size(24, 26);
            this.progress.Style = eDotNetBarStyle.OfficeXP;
            this.progress.TabIndex = 12;
            this.progress.Visible = false;
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = DockStyle.Right;
            this.stiToolButton1.Location = new Point(256, 12);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new Size(8, 26);
            this.stiToolButton1.Style = StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 13;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(339, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // panelMain
            // 
            this.panelMain.AutoScroll = true;
            this.panelMain.Controls.Add(this.panelSystem);
            this.panelMain.Controls.Add(this.panelAllowNulls);
            this.panelMain.Controls.Add(this.panelSize);
            this.panelMain.Controls.Add(this.panelType);
            this.panelMain.Controls.Add(this.panelName);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(434, 193);
            this.panelMain.TabIndex = 0;
            // 
            // panelSystem
            // 
            this.panelSystem.Controls.Add(this.labelSystem);
            this.panelSystem.Dock = DockStyle.Top;
            this.panelSystem.Location = new Point(0, 150);
            this.panelSystem.Name = "panelSystem";
            this.panelSystem.Size = new Size(434, 40);
            this.panelSystem.TabIndex = 5;
            // 
            // labelSystem
            // 
            this.labelSystem.Location = new Point(12, 5);
            this.labelSystem.Name = "labelSystem";
            this.labelSystem.Size = new Size(410, 33);
            this.labelSystem.TabIndex = 1;
            this.labelSystem.Text = "This is a system column. Editing is not available — view only.";
            this.labelSystem.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelAllowNulls
            // 
            this.panelAllowNulls.Controls.Add(this.checkBoxAllowNulls);
            this.panelAllowNulls.Dock = DockStyle.Top;
            this.panelAllowNulls.Location = new Point(0, 114);
            this.panelAllowNulls.Name = "panelAllowNulls";
            this.panelAllowNulls.Size = new Size(434, 36);
            this.panelAllowNulls.TabIndex = 4;
            this.panelAllowNulls.Visible = false;
            // 
            // checkBoxAllowNulls
            // 
            this.checkBoxAllowNulls.AutoWidth = true;
            this.checkBoxAllowNulls.BackFill = StiFill.None;
            this.checkBoxAllowNulls.Location = new Point(139, 6);
            this.checkBoxAllowNulls.Name = "checkBoxAllowNulls";
            this.checkBoxAllowNulls.Size = new Size(77, 24);
            this.checkBoxAllowNulls.TabIndex = 0;
            this.checkBoxAllowNulls.Text = "Allow Nulls";
            // 
            // panelSize
            // 
            this.panelSize.Controls.Add(this.checkBoxSizeMax);
            this.panelSize.Controls.Add(this.numericSize);
            this.panelSize.Controls.Add(this.stiLabel1);
            this.panelSize.Dock = DockStyle.Top;
            this.panelSize.Location = new Point(0, 78);
            this.panelSize.Name = "panelSize";
            this.panelSize.Size = new Size(434, 36);
            this.panelSize.TabIndex = 3;
            // 
            // checkBoxSizeMax
            // 
            this.checkBoxSizeMax.AutoWidth = true;
            this.checkBoxSizeMax.BackFill = StiFill.None;
            this.checkBoxSizeMax.Location = new Point(361, 6);
            this.checkBoxSizeMax.Name = "checkBoxSizeMax";
            this.checkBoxSizeMax.Size = new Size(46, 24);
            this.checkBoxSizeMax.TabIndex = 2;
            this.checkBoxSizeMax.Text = "Max";
            this.checkBoxSizeMax.CheckedChanged += new EventHandler(this.CheckBoxSizeMax_CheckedChanged);
            // 
            // numericSize
            // 
            this.numericSize.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericSize.Location = new Point(139, 6);
            this.numericSize.Maximum = new decimal(new int[] { -1, -1, -1, 0 });
            this.numericSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericSize.Name = "numericSize";
            this.numericSize.Size = new Size(216, 24);
            this.numericSize.TabIndex = 1;
            this.numericSize.Value = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // stiLabel1
            // 
            this.stiLabel1.Location = new Point(12, 6);
            this.stiLabel1.Name = "stiLabel1";
            this.stiLabel1.Size = new Size(121, 25);
            this.stiLabel1.TabIndex = 0;
            this.stiLabel1.Text = "Size";
            this.stiLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelType
            // 
            this.panelType.Controls.Add(this.comboBoxType);
            this.panelType.Controls.Add(this.labelType);
            this.panelType.Dock = DockStyle.Top;
            this.panelType.Location = new Point(0, 42);
            this.panelType.Name = "panelType";
            this.panelType.Size = new Size(434, 36);
            this.panelType.TabIndex = 1;
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new Point(139, 6);
            this.comboBoxType.MaxDropDownItems = 30;
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new Size(216, 24);
            this.comboBoxType.TabIndex = 1;
            // 
            // labelType
            // 
            this.labelType.Location = new Point(12, 6);
            this.labelType.Name = "labelType";
            this.labelType.Size = new Size(121, 25);
            this.labelType.TabIndex = 0;
            this.labelType.Text = "Type";
            this.labelType.TextAlign = ContentAlignment.MiddleLeft;
            this.labelType.UseCompatibleTextRendering = true;
            // 
            // panelName
            // 
            this.panelName.Controls.Add(this.textBoxName);
            this.panelName.Controls.Add(this.labelName);
            this.panelName.Dock = DockStyle.Top;
            this.panelName.Location = new Point(0, 0);
            this.panelName.Name = "panelName";
            this.panelName.Size = new Size(434, 42);
            this.panelName.TabIndex = 0;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new Point(139, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(216, 24);
            this.textBoxName.TabIndex = 1;
            // 
            // labelName
            // 
            this.labelName.Location = new Point(12, 12);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(121, 25);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // StiNewColumnAppDataForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(434, 243);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.groupButtons);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiNewColumnAppDataForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit column";
            this.HelpButtonClicked += new CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosed += new FormClosedEventHandler(this.This_FormClosed);
            ((ISupportInitialize)this.errorProvider).EndInit();
            this.groupButtons.ResumeLayout(false);
            this.groupButtons.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelSystem.ResumeLayout(false);
            this.panelAllowNulls.ResumeLayout(false);
            this.panelSize.ResumeLayout(false);
            ((ISupportInitialize)this.numericSize).EndInit();
            this.panelType.ResumeLayout(false);
            this.panelName.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
