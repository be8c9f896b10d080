/*
 * A WinForms panel for the security options of an Office export: two masked password boxes, each
 * capped at 32 characters, and a restrict-editing drop-down list, each paired with a label. The
 * constructor builds the layout, attaches tooltips, sets the background colour, then matches each
 * label's height to its input.
 */
namespace Stimulsoft.Report.Export.Win
{
    [System.ComponentModel.ToolboxItem(false)]
    internal class StiMsOfficeDocumentSecurityControl : System.Windows.Forms.UserControl
    {
        #region Methods       
        /// <summary>
        /// Fills the whole background with the shared UI colour, the same colour the constructor
        /// assigns to BackColor.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.Clear(Stimulsoft.Base.Drawing.StiUX.Background);
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is never assigned here, so this branch only matters if one
            // is added.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Components Designer : NOTE: The following procedure is required by the Windows Form Designer
        #pragma warning disable CS1591, CA1707, IDE1006 // Missing XML comment for publicly visible type or member, Identifiers should not contain underscores, Naming Styles

        // Required designer variable
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These fields are internal, so other code in the assembly can read or set the entered
        /// values.
        /// </summary>
        internal Stimulsoft.Report.Win.Export.StiLabelInfo labelEncryptionPassword;
        internal Stimulsoft.Controls.StiTextBox textBoxEncryptionPassword;
        internal Stimulsoft.Report.Win.Export.StiLabelInfo labelRestrictEditing;
        internal Stimulsoft.Report.Win.Export.StiLabelInfo labelProtectionPassword;
        internal Stimulsoft.Controls.StiTextBox textBoxProtectionPassword;
        internal Stimulsoft.Controls.StiComboBox comboBoxRestrictEditing;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        void InitializeComponent()
        {
            this.comboBoxRestrictEditing = new Stimulsoft.Controls.StiComboBox();
            this.textBoxEncryptionPassword = new Stimulsoft.Controls.StiTextBox();
            this.textBoxProtectionPassword = new Stimulsoft.Controls.StiTextBox();
            this.labelRestrictEditing = new Stimulsoft.Report.Win.Export.StiLabelInfo();
            this.labelEncryptionPassword = new Stimulsoft.Report.Win.Export.StiLabelInfo();
            this.labelProtectionPassword = new Stimulsoft.Report.Win.Export.StiLabelInfo();
            this.SuspendLayout();
            // 
            // comboBoxRestrictEditing
            // 
            this.comboBoxRestrictEditing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxRestrictEditing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRestrictEditing.Location = new System.Drawing.Point(192, 46);
            this.comboBoxRestrictEditing.MaxDropDownItems = 20;
            this.comboBoxRestrictEditing.Name = "comboBoxRestrictEditing";
            this.comboBoxRestrictEditing.Size = new System.Drawing.Size(151, 24);
            this.comboBoxRestrictEditing.TabIndex = 2;
            // 
            // textBoxEncryptionPassword
            // 
            this.textBoxEncryptionPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEncryptionPassword.Location = new System.Drawing.Point(192, 12);
            this.textBoxEncryptionPassword.MaxLength = 32;
            this.textBoxEncryptionPassword.Name = "textBoxEncryptionPassword";
            this.textBoxEncryptionPassword.PasswordChar = '*';
            this.textBoxEncryptionPassword.Size = new System.Drawing.Size(151, 24);
            this.textBoxEncryptionPassword.TabIndex = 1;
            // 
            // textBoxProtectionPassword
            // 
            this.textBoxProtectionPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxProtectionPassword.Location = new System.Drawing.Point(192, 80);
            this.textBoxProtectionPassword.MaxLength = 32;
            this.textBoxProtectionPassword.Name = "textBoxProtectionPassword";
            this.textBoxProtectionPassword.PasswordChar = '*';
            this.textBoxProtectionPassword.Size = new System.Drawing.Size(151, 24);
            this.textBoxProtectionPassword.TabIndex = 3;
            // 
            // labelRestrictEditing
            // 
            this.labelRestrictEditing.BackFill = Stimulsoft.Controls.StiFill.Empty;
            this.labelRestrictEditing.Location = new System.Drawing.Point(8, 48);
            this.labelRestrictEditing.Name = "labelRestrictEditing";
            this.labelRestrictEditing.Padding = new System.Windows.Forms.Padding(0, 0, 12, 0);
            this.labelRestrictEditing.Size = new System.Drawing.Size(175, 20);
            this.labelRestrictEditing.TabIndex = 28;
            this.labelRestrictEditing.Text = "Restrict Editing";
            this.labelRestrictEditing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelEncryptionPassword
            // 
            this.labelEncryptionPassword.BackFill = Stimulsoft.Controls.StiFill.Empty;
            this.labelEncryptionPassword.Location = new System.Drawing.Point(8, 15);
            this.labelEncryptionPassword.Name = "labelEncryptionPassword";
            this.labelEncryptionPassword.Padding = new System.Windows.Forms.Padding(0, 0, 12, 0);
            this.labelEncryptionPassword.Size = new System.Drawing.Size(175, 20);
            this.labelEncryptionPassword.TabIndex = 0;
            this.labelEncryptionPassword.Text = "User Password";
            this.labelEncryptionPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelProtectionPassword
            // 
            this.labelProtectionPassword.BackFill = Stimulsoft.Controls.StiFill.Empty;
            this.labelProtectionPassword.Location = new System.Drawing.Point(8, 82);
            this.labelProtectionPassword.Name = "labelProtectionPassword";
            this.labelProtectionPassword.Padding = new System.Windows.Forms.Padding(0, 0, 12, 0);
            this.labelProtectionPassword.Size = new System.Drawing.Size(175, 20);
            this.labelProtectionPassword.TabIndex = 0;
            this.labelProtectionPassword.Text = "Owner Password";
            this.labelProtectionPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StiMsOfficeDocumentSecurityControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelRestrictEditing);
            this.Controls.Add(this.comboBoxRestrictEditing);
            this.Controls.Add(this.labelEncryptionPassword);
            this.Controls.Add(this.textBoxEncryptionPassword);
            this.Controls.Add(this.textBoxProtectionPassword);
            this.Controls.Add(this.labelProtectionPassword);
            this.Name = "StiMsOfficeDocumentSecurityControl";
            this.Size = new System.Drawing.Size(355, 115);
            this.ResumeLayout(false);
        }

        // -- CUSTOM CONSTRUCTOR --
        internal StiMsOfficeDocumentSecurityControl()
        {
            // Must run first, because the later steps dereference the controls it creates.
            this.InitializeComponent();            
            this.LocalizeSuperToolTip();
            this.BackColor = Stimulsoft.Base.Drawing.StiUX.Background;           
            this.DoScaling();
        }

        private void LocalizeSuperToolTip()
        {
            this.labelEncryptionPassword.SetToolTip(Stimulsoft.Base.Localization.StiLocalization.Get("HelpViewer", "UserPassword"));
            this.labelRestrictEditing.SetToolTip(Stimulsoft.Base.Localization.StiLocalization.Get("HelpViewer", "RestrictEditing"));
            // Unlike the other two tooltips, this text is fixed and not looked up through
            // localization.
            this.labelProtectionPassword.SetToolTip("The password required to edit document pages.");
        }

        private void DoScaling()
        {
            // Runs after layout, so each label takes the height its input actually got and stays
            // vertically centred beside it.
            this.labelEncryptionPassword.Height = this.textBoxEncryptionPassword.Height;
            this.labelRestrictEditing.Height = this.comboBoxRestrictEditing.Height;
            this.labelProtectionPassword.Height = this.textBoxProtectionPassword.Height;
        }
        #endregion
    }
}
