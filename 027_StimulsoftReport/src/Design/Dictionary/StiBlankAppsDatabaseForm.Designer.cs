#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Report.Controls;
using Stimulsoft.Base.Forms;
using StiForm = Stimulsoft.Controls.StiForm;
using StiPanel = Stimulsoft.Controls.StiPanel;

#endregion

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiBlankAppsDatabaseForm : StiForm
    {
        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.controlContainerItem2 = new Stimulsoft.Controls.Win.DotNetBar.ControlContainerItem();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.groupButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.progress = new Stimulsoft.Controls.Win.DotNetBar.Controls.CircularProgress();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.panelMain = new Stimulsoft.Controls.StiPanel();
            this.panelType = new Stimulsoft.Controls.StiPanel();
            this.textBoxDescription = new Stimulsoft.Controls.StiTextBox();
            this.labelDescription = new Stimulsoft.Controls.StiLabel();
            this.panelName = new Stimulsoft.Controls.StiPanel();
            this.textBoxName = new Stimulsoft.Controls.StiTextBox();
            this.labelName = new Stimulsoft.Controls.StiLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.groupButtons.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelType.SuspendLayout();
            this.panelName.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlContainerItem2
            // 
            this.controlContainerItem2.AllowItemResize = false;
            this.controlContainerItem2.GlobalItem = false;
            this.controlContainerItem2.MenuVisibility = Stimulsoft.Controls.Win.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem2.Name = "controlContainerItem2";
            this.controlContainerItem2.ThemeAware = true;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            this.errorProvider.Icon = Stimulsoft.Base.Drawing.StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(264, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 26);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(347, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // groupButtons
            // 
            this.groupButtons.Controls.Add(this.progress);
            this.groupButtons.Controls.Add(this.stiToolButton1);
            this.groupButtons.Controls.Add(this.buttonOk);
            this.groupButtons.Controls.Add(this.separatorButtons);
            this.groupButtons.Controls.Add(this.buttonCancel);
            this.groupButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupButtons.Location = new System.Drawing.Point(0, 79);
            this.groupButtons.Name = "groupButtons";
            this.groupButtons.Size = new System.Drawing.Size(434, 50);
            this.groupButtons.TabIndex = 0;
            // 
            // progress
            // 
            this.progress.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.progress.Dock = System.Windows.Forms.DockStyle.Right;
            this.progress.Location = new System.Drawing.Point(232, 12);
            this.progress.Margin = new System.Windows.Forms.Padding(6);
            this.progress.Name = "progress";
            this.progress.ProgressBarType = Stimulsoft.Controls.Win.DotNetBar.eCircularProgressType.Donut;
            this.progress.Size = new System.Drawing.Size(24, 26);
            this.progress.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.progress.TabIndex = 0;
            this.progress.Visible = false;
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton1.Location = new System.Drawing.Point(256, 12);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 1;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(339, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 3;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelType);
            this.panelMain.Controls.Add(this.panelName);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(434, 79);
            this.panelMain.TabIndex = 0;
            // 
            // panelType
            // 
            this.panelType.Controls.Add(this.textBoxDescription);
            this.panelType.Controls.Add(this.labelDescription);
            this.panelType.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelType.Location = new System.Drawing.Point(0, 42);
            this.panelType.Name = "panelType";
            this.panelType.Size = new System.Drawing.Size(434, 36);
            this.panelType.TabIndex = 1;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(139, 6);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(283, 24);
            this.textBoxDescription.TabIndex = 1;
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(12, 6);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(121, 25);
            this.labelDescription.TabIndex = 0;
            this.labelDescription.Text = "Description";
            this.labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDescription.UseCompatibleTextRendering = true;
            // 
            // panelName
            // 
            this.panelName.Controls.Add(this.textBoxName);
            this.panelName.Controls.Add(this.labelName);
            this.panelName.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelName.Location = new System.Drawing.Point(0, 0);
            this.panelName.Name = "panelName";
            this.panelName.Size = new System.Drawing.Size(434, 42);
            this.panelName.TabIndex = 0;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(139, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(216, 24);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.Text = "Database1";
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(12, 12);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(121, 25);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StiBlankAppsDatabaseForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(434, 129);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.groupButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiBlankAppsDatabaseForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit column";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.groupButtons.ResumeLayout(false);
            this.groupButtons.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelType.ResumeLayout(false);
            this.panelName.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Fields
        bool isClosed = false;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider;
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
        private StiLabel labelDescription;
        private StiToolButton stiToolButton1;
        private CircularProgress progress;
        private StiTextBox textBoxDescription;
        #endregion

        #region Properties
        public StiAppsDatabase ResultDatabase { get; private set; }
        #endregion

        #region Localization
        private void Localize()
        {
            this.Text = "Create App Database";
        }
        #endregion

        #region Theming
        private void DoTheming()
        {
            this.progress.BackColor = StiUX.Background;
            this.progress.ProgressColor = StiUX.Accent;
        }
        #endregion

        public StiBlankAppsDatabaseForm()
        {
            StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;

            InitializeComponent();

            if (StiOptions.Designer.DesignerIcon != null)
                this.Icon = StiOptions.Designer.DesignerIcon;
            else if(!this.DesignMode)
                this.Icon = StiAppIcons.GetIcon();

            Localize();
            DoTheming();
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.isClosed = true;
        }

        private void This_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Designer.DictionaryVariables);
        }

        private async void This_OkClick(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(this.textBoxName.Text))
            {
                this.textBoxName.Focus();
                return;
            }

            this.buttonOk.Enabled = false;
            this.progress.Visible = true;
            this.progress.IsRunning = true;

            var result = await StiAppDatabaseConnectorHelper.Connector.CreateDatabaseAsync(this.textBoxName.Text, this.textBoxDescription.Text);

            this.progress.Visible = false;
            this.progress.IsRunning = false;

            if (result is string str)
            {
                this.buttonOk.Enabled = true;
                StiMessageBox.Show(this, str, "");
                return;
            }

            this.ResultDatabase = result as StiAppsDatabase;

            if (this.isClosed)
                return;

            this.DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
