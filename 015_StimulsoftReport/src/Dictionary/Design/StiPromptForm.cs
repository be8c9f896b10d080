/*
 * Asks for a user name and a password in a dialog whose OK and Cancel buttons set the
 * DialogResult. The UserName and Password properties read and write the text boxes directly, so
 * callers can prefill them before showing the form and read them after it closes. CacheData is
 * kept apart from any control.
 */
#region Using

using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Controls;

using Stimulsoft.Base.Localization;

#endregion

namespace Stimulsoft.Report.Dictionary.Design
{
	public class StiPromptForm : System.Windows.Forms.Form
	{
        #region Methods.Localize
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles", "PromptForm");

            this.labelUserName.Text = StiLocalization.Get("Report", "LabelUserName");
            this.labelPassword.Text = StiLocalization.Get("Report", "LabelPassword");
            
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        #region Properties
        public string UserName
        {
            get
            {
                return this.textBoxUserName.Text;
            }
            set
            {
                this.textBoxUserName.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the data of the connection is cached with the user name and password (the form has no
        /// box for it: false unless set).
        /// </summary>
        public bool CacheData { get; set; }

        /// <summary>
        /// The box masks the text with '*', but this property returns and accepts it as plain text.
        /// </summary>
        public string Password
        {
            get
            {
                return this.textBoxPassword.Text;
            }
            set
            {
                this.textBoxPassword.Text = value;
            }
        }
        #endregion

        #region Controls
        private StiGroupLine glButtons;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.ComponentModel.Container components = null;
        #endregion

		public StiPromptForm()
		{
			InitializeComponent();
			if (!this.DesignMode)
    			this.Icon = StiAppIcons.GetDesignerIcon();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Enter triggers btOk and Escape triggers btCancel through AcceptButton and CancelButton.
		/// The buttons sit in a group line docked to the bottom, and both labels are created
		/// disabled.
		/// </summary>
		private void InitializeComponent()
		{
            this.glButtons = new Stimulsoft.Controls.StiGroupLine();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelUserName = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // glButtons
            // 
            this.glButtons.BackColor = System.Drawing.SystemColors.Control;
            this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.btOk,
                                                                                    this.btCancel});
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 62);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(368, 40);
            this.glButtons.TabIndex = 2;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(206, 8);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(286, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            // 
            // labelPassword
            // 
            this.labelPassword.Enabled = false;
            this.labelPassword.Location = new System.Drawing.Point(8, 32);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(136, 20);
            this.labelPassword.TabIndex = 4;
            this.labelPassword.Text = "Password:";
            // 
            // labelUserName
            // 
            this.labelUserName.Enabled = false;
            this.labelUserName.Location = new System.Drawing.Point(8, 8);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(136, 20);
            this.labelUserName.TabIndex = 3;
            this.labelUserName.Text = "User Name:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)); 
            this.textBoxPassword.Location = new System.Drawing.Point(144, 32);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(192, 20);
            this.textBoxPassword.TabIndex = 1;
            this.textBoxPassword.Text = "";
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)); 
            this.textBoxUserName.Location = new System.Drawing.Point(144, 8);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(192, 20);
            this.textBoxUserName.TabIndex = 0;
            this.textBoxUserName.Text = "";
            // 
            // StiPromptForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(368, 102);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.labelPassword,
                                                                          this.labelUserName,
                                                                          this.textBoxPassword,
                                                                          this.glButtons,
                                                                          this.textBoxUserName});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiPromptForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Enter  information to logon  on to the database";
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

	}
}
