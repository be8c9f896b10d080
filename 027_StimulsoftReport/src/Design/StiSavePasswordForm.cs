using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Modal dialog that asks for the password of an encrypted report (.mrx) before it is saved. Password is set only
    /// when OK is pressed with a non-empty entry, and otherwise stays empty.
    /// </summary>
    public class StiSavePasswordForm : StiForm
    {
        #region Properties
        public string Password { get; private set; } = string.Empty;
        #endregion

        #region Fields
        private IContainer components;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiTextBox textBoxPassword;
        private StiLabel labelPassword;
        private ErrorProvider errorProvider;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("Password", "StiSavePasswordForm");
            this.labelPassword.Text = Loc.GetCleaned("Password", "lbPasswordSave");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        #region Handlers
        private void This_OkClick(object sender, EventArgs e)
        {
            // An empty password is refused: the error is shown and the dialog stays open.
            if (this.textBoxPassword.Text.Length == 0)
            {
                this.errorProvider.SetError(this.textBoxPassword, StiLocalization.Get("Password", "PasswordNotEntered"));
                this.textBoxPassword.Focus();
                return;
            }

            this.Password = this.textBoxPassword.Text;
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        private void InitializeComponent()
        {
            this.components = new Container();
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.textBoxPassword = new StiTextBox();
            this.labelPassword = new StiLabel();
            this.errorProvider = new ErrorProvider(this.components);
            ((ISupportInitialize)this.errorProvider).BeginInit();
            this.SuspendLayout();

            this.labelPassword.Location = new System.Drawing.Point(12, 24);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(90, 24);
            this.labelPassword.Text = "Password";
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.textBoxPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxPassword.Location = new System.Drawing.Point(105, 24);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(235, 24);
            this.textBoxPassword.TabIndex = 0;

            this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOk.Location = new System.Drawing.Point(184, 72);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 26);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.Click += this.This_OkClick;

            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(265, 72);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";

            this.errorProvider.ContainerControl = this;

            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(352, 110);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiSavePasswordForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SavePasswordForm";

            ((ISupportInitialize)this.errorProvider).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        public StiSavePasswordForm()
        {
            this.InitializeComponent();
            this.Localize();
        }
    }
}
