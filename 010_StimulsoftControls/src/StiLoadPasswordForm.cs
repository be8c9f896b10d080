/*
 * A modal dialog that asks for a password and can name the file it belongs to. The constructor
 * builds the controls, stores the file name and localizes every caption, adding the file name to
 * the info label. OK rejects an empty box and otherwise copies the text into Password and sets
 * DialogResult to OK. Cancel and Escape close the form without touching Password, so it stays
 * empty. Setting FileName later runs Localize again, so the label follows the new name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Controls
{
    public class StiLoadPasswordForm : StiForm
    {
        #region Properties
        /// <summary>
        /// Stays empty until OK is pressed with non-empty text, so callers should read it only
        /// after the dialog returns OK.
        /// </summary>
        public string Password { get; private set; } = string.Empty;
        #endregion

        private IContainer components;
        private StiButton buttonOk;
        private StiLabel labelInfo;
        private StiTextBox textBoxPassword;
        private StiButton buttonCancel;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private StiLabel labelPassword;
        private string fileName = "";

        public StiLoadPasswordForm(string fileName = null)
        {
            this.InitializeComponent();

            // The name must be stored before Localize runs, because Localize reads it to build the
            // info label.
            this.fileName = fileName;
            this.Localize();
            this.textBoxPassword.Text = string.Empty;
            this.textBoxPassword.Focus();
            this.DoScaling();
        }

        #region Properties
        /// <summary>
        /// Gets or sets the file whose name the form shows (the older designer start sets it after
        /// making the form).
        /// </summary>
        public string FileName
        {
            get => this.fileName;
            set
            {
                this.fileName = value;
                this.Localize();
            }
        }
        #endregion

        #region Methods    
        private void DoScaling()
        {
            // Scaling here only replaces the error provider's icon with the small warning image.
            this.errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning(StiImageSize.Small, true));
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("Password", "StiLoadPasswordForm");
            this.labelPassword.Text = Loc.GetCleaned("Password", "lbPasswordSave");

            string text = Loc.GetCleaned("Password", "lbPasswordLoad");
            // A null, empty or whitespace name adds nothing; otherwise only the last path part is
            // appended in quotes, so "reports\sales.mrt" adds " 'sales.mrt'".
            if (!string.IsNullOrWhiteSpace(this.fileName))
                text += " '" + Path.GetFileName(this.fileName) + "'";
            this.labelInfo.Text = text;

            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        #region Handlers
        private void This_OkClick(object sender, EventArgs e)
        {
            // An empty box sets the box to a scaled width of 208, shows the error beside it and
            // returns, so the dialog stays open and Password is unchanged.
            if (this.textBoxPassword.Text.Length == 0)
            {
                this.textBoxPassword.Width = StiScaleUI.I(208);
                this.errorProvider.SetError(this.textBoxPassword, string.Format(StiLocalization.Get("Password", "PasswordNotEntered"), StiLocalization.Get("PropertyMain", "Alias")));
                this.textBoxPassword.Focus();
                return;
            }

            this.Password = this.textBoxPassword.Text;
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            this.DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            // The Cancel button carries DialogResult.Cancel from the designer, so the caller sees
            // Cancel.
            this.Close();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Marks Escape as handled so it is not processed further, then closes the form the
                // same way Cancel does.
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// AcceptButton is buttonOk, so Enter runs the same empty-password check, and CancelButton
        /// is buttonCancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.labelInfo = new Stimulsoft.Controls.StiLabel();
            this.textBoxPassword = new Stimulsoft.Controls.StiTextBox();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.labelPassword = new Stimulsoft.Controls.StiLabel();

            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();

            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.FixedHeight = true;
            this.buttonOk.Location = new System.Drawing.Point(368, 179);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(150, 52);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(205, 111);
            this.labelInfo.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(475, 52);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "Info";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPassword.Location = new System.Drawing.Point(210, 48);
            this.textBoxPassword.Margin = new System.Windows.Forms.Padding(6);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(470, 48);
            this.textBoxPassword.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FixedHeight = true;
            this.buttonCancel.Location = new System.Drawing.Point(530, 179);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(24, 48);
            this.labelPassword.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(174, 48);
            this.labelPassword.TabIndex = 5;
            this.labelPassword.Text = "Password";
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // StiLoadPasswordForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(706, 250);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.textBoxPassword);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiLoadPasswordForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LoadPasswordForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);

            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
