/*
 * Asks for a data set name and closes with OK only when the text box is not empty. An empty box
 * gets a localized "field required" error from the error provider, and the dialog stays open.
 * tbDataSetName is public, so the entered name can be read after the dialog closes; it starts out
 * as "Schema". Form settings are loaded on construction and saved when the form closes.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Painters;

#endregion

namespace Stimulsoft.Report.Design.Dictionary
{
    [ToolboxItem(false)]
    public class StiDataSetNameForm : StiForm
    {
        #region StiDataSetNameForm Constructors

        public StiDataSetNameForm()
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            if (this.DesignMode)
                return;

            Localize();
            // This runs after InitializeComponent, so the warning image set here replaces the icon
            // assigned there.
            DoScaling();

            StiSettings.Load();
            StiFormSettings.Load(this, false, false);
        }

        #endregion

        #region StiDataSetNameForm Methods

        public void Localize()
        {
            this.Text = Base.Localization.StiLocalization.Get("FormTitles", "DataSetName");
            lbDataSetName.Text = Base.Localization.Loc.GetCleaned("Report", "LabelName");
			this.btOk.Text = Base.Localization.StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = Base.Localization.StiLocalization.Get("Buttons", "Cancel");
        }

        private void DoScaling()
        {
            errorProvider.Icon = Stimulsoft.Controls.StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning(StiImageSize.Small, true));
        }

        #endregion

        #region StiDataSetNameForm Handlers

        private void This_OkClick(object sender, System.EventArgs e)
        {
            // Only a zero-length name is rejected; a name made of spaces passes.
            if (this.tbDataSetName.Text.Length == 0)
            {
                // The localized "Name" is inserted into the localized field-required format
                // string.
                errorProvider.SetError(tbDataSetName, string.Format(Base.Localization.StiLocalization.Get("Errors", "FieldRequire"), Base.Localization.StiLocalization.Get("PropertyMain", "Name")));

                this.tbDataSetName.Focus();
                // Narrows the box so it ends 48 scaled pixels before the form's right edge,
                // leaving room for the error icon. For example, with Width 820, Left 304 and a
                // scale where 48 stays 48, the width becomes 468.
                this.tbDataSetName.Width = this.Width - this.tbDataSetName.Left - StiScaleUI.I(48);
                return;
            }

            // Setting DialogResult closes the modal form with OK; Cancel is handled by btCancel's
            // own DialogResult.
            this.DialogResult = DialogResult.OK;
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiFormSettings.Save(this);
        }

        #endregion

        #region StiDataSetNameForm Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region StiDataSetNameForm Fields

        private IContainer components = null;
        private StiLabel lbDataSetName;
        private StiButton btCancel;
        private StiButton btOk;
        public StiTextBox tbDataSetName;
        private ErrorProvider errorProvider;
        private StiButtonPanel glButtons;
        private StiToolButton separatorButtons;

        #endregion

        #region StiDataSetNameForm InitializeComponent

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbDataSetName = new Stimulsoft.Controls.StiLabel();
            this.tbDataSetName = new Stimulsoft.Controls.StiTextBox();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbDataSetName
            // 
            this.lbDataSetName.Location = new System.Drawing.Point(24, 24);
            this.lbDataSetName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lbDataSetName.Name = "lbDataSetName";
            this.lbDataSetName.Size = new System.Drawing.Size(268, 38);
            this.lbDataSetName.TabIndex = 3;
            this.lbDataSetName.Text = "Name";
            this.lbDataSetName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbDataSetName
            // 
            this.tbDataSetName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDataSetName.Location = new System.Drawing.Point(304, 24);
            this.tbDataSetName.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tbDataSetName.Name = "tbDataSetName";
            this.tbDataSetName.Size = new System.Drawing.Size(476, 48);
            this.tbDataSetName.TabIndex = 0;
            this.tbDataSetName.Text = "Schema";
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(630, 24);
            this.btCancel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 52);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(464, 24);
            this.btOk.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 52);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            this.errorProvider.Icon = Stimulsoft.Base.Drawing.StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 96);
            this.glButtons.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(804, 100);
            this.glButtons.TabIndex = 4;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(614, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiDataSetNameForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(804, 196);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.lbDataSetName);
            this.Controls.Add(this.tbDataSetName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDataSetNameForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiDataSetNameForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
