namespace Stimulsoft.Dashboard.Design.Editors
{
    partial class StiComboBoxElementEditorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.contextMenuBar = new Stimulsoft.Report.Design.Controls.StiContextMenuBarX();
            this.menuExpression = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.listBoxKeys = new Stimulsoft.Dashboard.Design.Controls.StiMeterListBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.labelKey = new Stimulsoft.Report.Chart.Design.StiChartGroupLabel();
            this.listBoxNames = new Stimulsoft.Dashboard.Design.Controls.StiMeterListBox();
            this.labelName = new Stimulsoft.Report.Chart.Design.StiChartGroupLabel();
            this.panelUi = new Stimulsoft.Controls.StiPanel();
            this.checkBoxShowBlanks = new Stimulsoft.Controls.StiCheckBox();
            this.checkBoxShowAllValue = new Stimulsoft.Controls.StiCheckBox();
            this.labelInitialValue = new Stimulsoft.Controls.StiLabel();
            this.labelParent = new Stimulsoft.Controls.StiLabel();
            this.labelSelectionMode = new Stimulsoft.Controls.StiLabel();
            this.comboBoxInitialValue = new Stimulsoft.Controls.StiComboBox();
            this.comboBoxParent = new Stimulsoft.Controls.StiComboBox();
            this.comboBoxSelectionMode = new Stimulsoft.Controls.StiComboBox();
            this.textBoxField = new Stimulsoft.Controls.StiMultiEditBox();
            this.labelField = new Stimulsoft.Controls.StiLabel();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).BeginInit();
            this.panelUi.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuBar
            // 
            this.contextMenuBar.AntiAlias = true;
            this.contextMenuBar.DockTabStripHeight = 50;
            this.contextMenuBar.Font = new System.Drawing.Font("Arial", 9F);
            this.contextMenuBar.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.menuExpression});
            this.contextMenuBar.Location = new System.Drawing.Point(200, 249);
            this.contextMenuBar.Margin = new System.Windows.Forms.Padding(1);
            this.contextMenuBar.Name = "contextMenuBar";
            this.contextMenuBar.Size = new System.Drawing.Size(100, 31);
            this.contextMenuBar.Stretch = true;
            this.contextMenuBar.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.contextMenuBar.TabIndex = 12;
            this.contextMenuBar.TabStop = false;
            this.contextMenuBar.Text = "contextMenuBar";
            this.contextMenuBar.WrapItemsDock = true;
            // 
            // menuExpression
            // 
            this.menuExpression.AutoExpandOnClick = true;
            this.menuExpression.ImagePaddingHorizontal = 16;
            this.menuExpression.ImagePaddingVertical = 12;
            this.menuExpression.Name = "menuExpression";
            this.menuExpression.Text = "menuExpression";
            // 
            // listBoxKeys
            // 
            this.listBoxKeys.AllowDrop = true;
            this.listBoxKeys.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxKeys.Location = new System.Drawing.Point(12, 44);
            this.listBoxKeys.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxKeys.Name = "listBoxKeys";
            this.listBoxKeys.Size = new System.Drawing.Size(311, 50);
            this.listBoxKeys.TabIndex = 1;
            this.listBoxKeys.SelectedIndexChanged += new System.EventHandler(this.ListBox_AfterSelect);
            this.listBoxKeys.Enter += new System.EventHandler(this.ListBox_Enter);
            this.listBoxKeys.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
            // 
            // labelKey
            // 
            this.labelKey.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelKey.Location = new System.Drawing.Point(12, 12);
            this.labelKey.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelKey.Name = "labelKey";
            this.labelKey.Size = new System.Drawing.Size(311, 32);
            this.labelKey.TabIndex = 0;
            this.labelKey.Text = "Key";
            // 
            // listBoxNames
            // 
            this.listBoxNames.AllowDrop = true;
            this.listBoxNames.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxNames.Location = new System.Drawing.Point(12, 126);
            this.listBoxNames.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxNames.Name = "listBoxNames";
            this.listBoxNames.Size = new System.Drawing.Size(311, 50);
            this.listBoxNames.TabIndex = 3;
            this.listBoxNames.SelectedIndexChanged += new System.EventHandler(this.ListBox_AfterSelect);
            this.listBoxNames.Enter += new System.EventHandler(this.ListBox_Enter);
            this.listBoxNames.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
            // 
            // labelName
            // 
            this.labelName.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelName.Location = new System.Drawing.Point(12, 94);
            this.labelName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(311, 32);
            this.labelName.TabIndex = 2;
            this.labelName.Text = "Name";
            // 
            // panelUi
            // 
            this.panelUi.Controls.Add(this.checkBoxShowBlanks);
            this.panelUi.Controls.Add(this.checkBoxShowAllValue);
            this.panelUi.Controls.Add(this.labelInitialValue);
            this.panelUi.Controls.Add(this.labelParent);
            this.panelUi.Controls.Add(this.labelSelectionMode);
            this.panelUi.Controls.Add(this.comboBoxInitialValue);
            this.panelUi.Controls.Add(this.comboBoxParent);
            this.panelUi.Controls.Add(this.comboBoxSelectionMode);
            this.panelUi.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelUi.Location = new System.Drawing.Point(12, 320);
            this.panelUi.Margin = new System.Windows.Forms.Padding(2);
            this.panelUi.Name = "panelUi";
            this.panelUi.Size = new System.Drawing.Size(311, 174);
            this.panelUi.TabIndex = 6;
            // 
            // checkBoxShowBlanks
            // 
            this.checkBoxShowBlanks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowBlanks.BackFill = Stimulsoft.Controls.StiFill.None;
            this.checkBoxShowBlanks.Location = new System.Drawing.Point(123, 77);
            this.checkBoxShowBlanks.Name = "checkBoxShowBlanks";
            this.checkBoxShowBlanks.Size = new System.Drawing.Size(185, 24);
            this.checkBoxShowBlanks.TabIndex = 2;
            this.checkBoxShowBlanks.Text = "Show Blanks";
            this.checkBoxShowBlanks.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // checkBoxShowAllValue
            // 
            this.checkBoxShowAllValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowAllValue.BackFill = Stimulsoft.Controls.StiFill.None;
            this.checkBoxShowAllValue.Location = new System.Drawing.Point(123, 45);
            this.checkBoxShowAllValue.Name = "checkBoxShowAllValue";
            this.checkBoxShowAllValue.Size = new System.Drawing.Size(185, 24);
            this.checkBoxShowAllValue.TabIndex = 1;
            this.checkBoxShowAllValue.Text = "Show Select All";
            this.checkBoxShowAllValue.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // labelInitialValue
            // 
            this.labelInitialValue.Location = new System.Drawing.Point(0, 114);
            this.labelInitialValue.Name = "labelInitialValue";
            this.labelInitialValue.Size = new System.Drawing.Size(118, 17);
            this.labelInitialValue.TabIndex = 4;
            this.labelInitialValue.Text = "Initial Value";
            this.labelInitialValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelParent
            // 
            this.labelParent.Location = new System.Drawing.Point(0, 148);
            this.labelParent.Name = "labelParent";
            this.labelParent.Size = new System.Drawing.Size(118, 17);
            this.labelParent.TabIndex = 4;
            this.labelParent.Text = "Parent";
            this.labelParent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSelectionMode
            // 
            this.labelSelectionMode.Location = new System.Drawing.Point(0, 15);
            this.labelSelectionMode.Name = "labelSelectionMode";
            this.labelSelectionMode.Size = new System.Drawing.Size(118, 17);
            this.labelSelectionMode.TabIndex = 0;
            this.labelSelectionMode.Text = "Selection Mode";
            this.labelSelectionMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxInitialValue
            // 
            this.comboBoxInitialValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxInitialValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBoxInitialValue.FormattingEnabled = true;
            this.comboBoxInitialValue.Location = new System.Drawing.Point(123, 110);
            this.comboBoxInitialValue.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxInitialValue.Name = "comboBoxInitialValue";
            this.comboBoxInitialValue.Size = new System.Drawing.Size(188, 24);
            this.comboBoxInitialValue.TabIndex = 3;
            this.comboBoxInitialValue.DropDown += new System.EventHandler(this.ComboBoxInitialValue_DropDown);
            this.comboBoxInitialValue.TextChanged += new System.EventHandler(this.ComboBoxInitialValue_TextChanged);
            // 
            // comboBoxParent
            // 
            this.comboBoxParent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxParent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxParent.FormattingEnabled = true;
            this.comboBoxParent.Location = new System.Drawing.Point(123, 144);
            this.comboBoxParent.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxParent.Name = "comboBoxParent";
            this.comboBoxParent.Size = new System.Drawing.Size(188, 24);
            this.comboBoxParent.TabIndex = 4;
            this.comboBoxParent.SelectedIndexChanged += new System.EventHandler(this.ComboBoxParent_SelectedIndexChanged);
            // 
            // comboBoxSelectionMode
            // 
            this.comboBoxSelectionMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSelectionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectionMode.FormattingEnabled = true;
            this.comboBoxSelectionMode.Location = new System.Drawing.Point(123, 12);
            this.comboBoxSelectionMode.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxSelectionMode.Name = "comboBoxSelectionMode";
            this.comboBoxSelectionMode.Size = new System.Drawing.Size(188, 24);
            this.comboBoxSelectionMode.TabIndex = 0;
            this.comboBoxSelectionMode.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSelectionMode_SelectedIndexChanged);
            // 
            // textBoxField
            // 
            this.textBoxField.ButtonIconKind2 = Stimulsoft.Controls.StiButtonIconKind.Settings;
            this.textBoxField.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxField.Location = new System.Drawing.Point(12, 208);
            this.textBoxField.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxField.Name = "textBoxField";
            this.textBoxField.ReadOnly = true;
            this.textBoxField.ShowButton2 = false;
            this.textBoxField.Size = new System.Drawing.Size(311, 24);
            this.textBoxField.TabIndex = 5;
            this.textBoxField.ButtonClick2 += new System.EventHandler(this.TextBoxField_ButtonClick2);
            this.textBoxField.ButtonClick += new System.EventHandler(this.TextBoxField_ButtonClick);
            this.textBoxField.TextChanged += new System.EventHandler(this.TextBoxField_TextChanged);
            // 
            // labelField
            // 
            this.labelField.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelField.Location = new System.Drawing.Point(12, 176);
            this.labelField.Name = "labelField";
            this.labelField.Size = new System.Drawing.Size(311, 32);
            this.labelField.TabIndex = 4;
            this.labelField.Text = "Field";
            this.labelField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StiComboBoxElementEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 506);
            this.Controls.Add(this.textBoxField);
            this.Controls.Add(this.contextMenuBar);
            this.Controls.Add(this.labelField);
            this.Controls.Add(this.panelUi);
            this.Controls.Add(this.listBoxNames);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.listBoxKeys);
            this.Controls.Add(this.labelKey);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "StiComboBoxElementEditorForm";
            this.Padding = new System.Windows.Forms.Padding(12);
            this.Text = "Combo Box";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).EndInit();
            this.panelUi.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Stimulsoft.Dashboard.Design.Controls.StiMeterListBox selectedListBox;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX menuExpression;
        private Stimulsoft.Dashboard.Design.Controls.StiMeterListBox listBoxKeys;
        private System.Windows.Forms.ToolTip toolTip;
        private Stimulsoft.Report.Chart.Design.StiChartGroupLabel labelKey;
        private Stimulsoft.Dashboard.Design.Controls.StiMeterListBox listBoxNames;
        private Stimulsoft.Report.Chart.Design.StiChartGroupLabel labelName;
        private Stimulsoft.Controls.StiPanel panelUi;
        private Stimulsoft.Controls.StiLabel labelField;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowAllValue;
        private Stimulsoft.Controls.StiLabel labelParent;
        private Stimulsoft.Controls.StiLabel labelSelectionMode;
        private Stimulsoft.Controls.StiComboBox comboBoxParent;
        private Stimulsoft.Controls.StiComboBox comboBoxSelectionMode;
        private Stimulsoft.Report.Design.Controls.StiContextMenuBarX contextMenuBar;
        private Stimulsoft.Controls.StiMultiEditBox textBoxField;
        private Stimulsoft.Controls.StiCheckBox checkBoxShowBlanks;
        private Stimulsoft.Controls.StiLabel labelInitialValue;
        private Stimulsoft.Controls.StiComboBox comboBoxInitialValue;
    }
}
