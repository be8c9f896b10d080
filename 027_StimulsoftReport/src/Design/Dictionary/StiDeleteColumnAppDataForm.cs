/*
 * A confirmation dialog that deletes one column of an apps data source asynchronously. The
 * constructor stores the table key, connection id and column name, localizes the text and hooks
 * Load, FormClosing and PreviewKeyDown. Yes disables itself, shows a spinner and awaits
 * DeleteColumnAsync. A null result closes the dialog with Yes; any other result is shown in the
 * error label and Cancel is relabeled Close. The client height is recomputed whenever the error
 * label is shown or hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiDeleteColumnAppDataForm : StiForm
    {
        #region Fields
        /// <summary>
        /// Source whose DeleteColumnAsync performs the deletion.
        /// </summary>
        private StiAppsDbSource dataSource;

        private Image imageMessage;
        /// <summary>
        /// True only while the delete call is awaited; FormClosing cancels any close attempt while
        /// it is set.
        /// </summary>
        private bool inProgress;

        /// <summary>
        /// Passed unchanged to DeleteColumnAsync; columnName also appears in the confirmation text.
        /// </summary>
        private string tableKey;
        private string connectionId;
        private string columnName;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        private ToolTip toolTip1;
        private StiButtonPanel groupButtons;
        private StiButton buttonYes;
        private StiToolButton separatorButtons;
        private StiButton buttonCancel;
        internal StiLabel labelMessage;
        private Panel pictureIcon;
        private StiToolButton stiToolButton1;
        private CircularProgress progress;
        private StiErrorLabel labelErrorMessage;
        #endregion

        public StiDeleteColumnAppDataForm(StiAppsDbSource dataSource, string tableKey, string connectionId, string columnName)
        {
            StiFormExt.InitializeNetCoreFont(this);

            DoubleBuffered = true;
            InitializeComponent();
            // In the designer the constructor stops after layout, so no data source, icon or event
            // handlers are attached.
            if (DesignMode)
                return;

            this.dataSource = dataSource;
            this.ShowIcon = false;

            if (StiOptions.Designer.DesignerIcon != null)
                this.Icon = StiOptions.Designer.DesignerIcon;
            else if ((!DesignMode))
                this.Icon = StiAppIcons.GetIcon();

            this.tableKey = tableKey;
            this.connectionId = connectionId;
            this.columnName = columnName;

            Localize();
            DoTheming();

            this.imageMessage = StiControlImages.SystemParts.Question(StiImageSize.Large, true);

            Load += This_Load;
            FormClosing += This_FormClosing;
            PreviewKeyDown += This_PreviewKeyDown;
        }

        #region Localization
        private void Localize()
        {
            Text = StiLocalization.Get("MainMenu", "menuDeleteColumn");
            labelMessage.Text = $"Are you sure you want to delete the selected column '{this.columnName}'? The column and all its data will be permanently deleted and cannot be recovered.";
            // Ampersands are stripped from the localized captions so no mnemonic marker is left in
            // the button text.
            buttonYes.Text = StiLocalization.Get("Buttons", "Yes").Replace("&", "");
            buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
        }
        #endregion

        #region Theming
        private void DoTheming()
        {
            this.progress.BackColor = StiUX.Background;
            this.progress.ProgressColor = StiUX.Accent;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sums the docked rows. With the designer sizes this gives 111 + 50 = 161 without the
        /// error label and 161 + 40 = 201 with it.
        /// </summary>
        private void CalcullateHeight()
        {
            var height = this.labelMessage.Height;
            if (this.labelErrorMessage.Visible)
                height += this.labelErrorMessage.Height;
            height += this.groupButtons.Height;

            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, height);
        }
        #endregion

        #region Events
        private void This_Load(object sender, EventArgs e)
        {
            // The handler detaches itself after sizing the form once on first load.
            this.Load -= This_Load;
            CalcullateHeight();
        }

        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.inProgress)
                e.Cancel = true;
        }

        private void This_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
                Close();
        }

        private void PictureIcon_Paint(object sender, PaintEventArgs e)
        {
            if (imageMessage == null)
                return;

            var gr = e.Graphics;
            var r = this.pictureIcon.Bounds;
            // The image is right-aligned in the panel and vertically centered, then moved down by
            // StiScaleUI.I2 here and again below. A 63x111 panel and a 32x32 image give x = 31 and
            // y = 39 before both offsets.
            r = new Rectangle(r.Right - imageMessage.Width, r.Top + (r.Height - imageMessage.Height) / 2 + StiScaleUI.I2, imageMessage.Width, imageMessage.Height);
            r.Y += StiScaleUI.I2;

            gr.DrawImage(imageMessage, r);
        }

        private async void ButtonYes_Click(object sender, EventArgs e)
        {
            // Yes stays disabled from here on, so a second delete cannot start while the first is
            // awaited.
            this.buttonYes.Enabled = false;
            this.labelErrorMessage.Visible = false;
            CalcullateHeight();

            this.progress.Visible = true;
            this.progress.IsRunning = true;

            this.inProgress = true;

            // A null result means success; any string is treated as the error text to display.
            var errorMessage = await this.dataSource.DeleteColumnAsync(this.tableKey, this.connectionId, this.columnName);

            this.inProgress = false;

            if (errorMessage != null)
            {
                this.labelErrorMessage.Text = errorMessage;
                this.labelErrorMessage.Visible = true;
                CalcullateHeight();

                // After a failure the dialog stays open, and the only action left is closing it.
                this.buttonCancel.Text = StiLocalization.Get("Buttons", "Close");
            }
            else
            {
                // Setting DialogResult ends the modal dialog with Yes.
                DialogResult = DialogResult.Yes;
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The controls are added in reverse docking order, so the button panel and the error label
        /// take the bottom first and the message label fills the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.progress = new Stimulsoft.Controls.Win.DotNetBar.Controls.CircularProgress();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.buttonYes = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.labelMessage = new Stimulsoft.Controls.StiLabel();
            this.pictureIcon = new System.Windows.Forms.Panel();
            this.labelErrorMessage = new Stimulsoft.Controls.StiErrorLabel();
            this.groupButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupButtons
            // 
            this.groupButtons.Controls.Add(this.progress);
            this.groupButtons.Controls.Add(this.stiToolButton1);
            this.groupButtons.Controls.Add(this.buttonYes);
            this.groupButtons.Controls.Add(this.separatorButtons);
            this.groupButtons.Controls.Add(this.buttonCancel);
            this.groupButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupButtons.Location = new System.Drawing.Point(0, 151);
            this.groupButtons.Margin = new System.Windows.Forms.Padding(2);
            this.groupButtons.Name = "groupButtons";
            this.groupButtons.Size = new System.Drawing.Size(584, 50);
            this.groupButtons.TabIndex = 2;
            // 
            // progress
            // 
            this.progress.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.progress.Dock = DockStyle.Right;
            this.progress.Location = new System.Drawing.Point(382, 12);
            this.progress.Margin = new System.Windows.Forms.Padding(6);
            this.progress.Name = "progress";
            this.progress.ProgressBarType = Stimulsoft.Controls.Win.DotNetBar.eCircularProgressType.Donut;
            this.progress.Size = new System.Drawing.Size(24, 26);
            this.progress.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.progress.TabIndex = 13;
            this.progress.Visible = false;
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton1.Location = new System.Drawing.Point(406, 12);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 3;
            // 
            // buttonYes
            // 
            this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonYes.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonYes.Location = new System.Drawing.Point(414, 12);
            this.buttonYes.Margin = new System.Windows.Forms.Padding(2);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(75, 26);
            this.buttonYes.TabIndex = 0;
            this.buttonYes.Text = "Yes";
            this.buttonYes.UseVisualStyleBackColor = true;
            this.buttonYes.Click += ButtonYes_Click;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(489, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(497, 12);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += ButtonCancel_Click;
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMessage.Font = new Font("Arial", 9F);
            this.labelMessage.Location = new System.Drawing.Point(63, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Padding = new System.Windows.Forms.Padding(16);
            this.labelMessage.Size = new System.Drawing.Size(521, 111);
            this.labelMessage.TabIndex = 1;
            this.labelMessage.Text = "A database with this name already exists. Do you want to add tables to it?";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureIcon
            // 
            this.pictureIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureIcon.Location = new System.Drawing.Point(0, 0);
            this.pictureIcon.Margin = new System.Windows.Forms.Padding(2);
            this.pictureIcon.Name = "pictureIcon";
            this.pictureIcon.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.pictureIcon.Size = new System.Drawing.Size(63, 111);
            this.pictureIcon.TabIndex = 0;
            this.pictureIcon.Paint += PictureIcon_Paint;
            // 
            // labelErrorMessage
            // 
            this.labelErrorMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelErrorMessage.Font = new Font("Arial", 7.875F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.labelErrorMessage.Location = new System.Drawing.Point(0, 111);
            this.labelErrorMessage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelErrorMessage.Name = "labelErrorMessage";
            this.labelErrorMessage.Padding = new System.Windows.Forms.Padding(12, 2, 12, 2);
            this.labelErrorMessage.Size = new System.Drawing.Size(584, 40);
            this.labelErrorMessage.TabIndex = 3;
            this.labelErrorMessage.Text = "Error message";
            this.labelErrorMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelErrorMessage.Visible = false;
            // 
            // StiDeleteColumnAppDataForm
            // 
            this.AcceptButton = this.buttonYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 201);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.pictureIcon);
            this.Controls.Add(this.labelErrorMessage);
            this.Controls.Add(this.groupButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDeleteColumnAppDataForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create database";
            this.groupButtons.ResumeLayout(false);
            this.groupButtons.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion        
    }
}
