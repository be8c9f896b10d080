/*
 * A Windows Forms user control that collects security settings for an Office document export: a
 * masked user password, an editing-restriction drop-down list and a masked owner password. The
 * constructor builds the child controls, then attaches tooltips, then applies the shared UX
 * background.
 */
#region Using directives

using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Win.Export;
using Stimulsoft.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
#endregion

namespace Stimulsoft.Report.Export.Win
{
    [ToolboxItem(false)]
    internal class StiMsOfficeDocumentSecurityControl : UserControl
    {
        #region Fields
        private IContainer components;
        internal StiLabelInfo labelEncryptionPassword;
        internal StiTextBox textBoxEncryptionPassword;
        internal StiLabelInfo labelRestrictEditing;
        internal StiLabelInfo labelProtectionPassword;
        internal StiTextBox textBoxProtectionPassword;
        internal StiComboBox comboBoxRestrictEditing;
        #endregion

        #region Methods of Private
        private void LocalizeSuperToolTip()
        {
            this.labelEncryptionPassword.SetToolTip(StiLocalization.Get("HelpViewer", "UserPassword"));
            this.labelRestrictEditing.SetToolTip(StiLocalization.Get("HelpViewer", "RestrictEditing"));
            this.labelProtectionPassword.SetToolTip("The password required to edit document pages.");
        }

        private void DoScaling()
        {
        }	
        #endregion

        #region Methods
        
        /// <summary>
        /// See <see cref="Control.OnPaintBackground"/> for more details.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Fills the whole surface with the theme background instead of calling the base
            // painting.
            e.Graphics.Clear(StiUX.Background);
        }

        /// <summary>
        /// Releases all resources used by this <see cref="StiMsOfficeDocumentSecurityControl"/>.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the container is released when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Labels sit at x=8 and inputs at x=192. The inputs are anchored left and right, so they
        /// widen with the control. Tab order runs user password (1), restriction (2), owner
        /// password (3).
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxRestrictEditing = new StiComboBox();
            this.textBoxEncryptionPassword = new StiTextBox();
            this.textBoxProtectionPassword = new StiTextBox();
            this.labelRestrictEditing = new StiLabelInfo();
            this.labelEncryptionPassword = new StiLabelInfo();
            this.labelProtectionPassword = new StiLabelInfo();
            this.SuspendLayout();
            // 
            // comboBoxRestrictEditing
            // 
            this.comboBoxRestrictEditing.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.comboBoxRestrictEditing.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRestrictEditing.Location = new System.Drawing.Point(192, 46);
            this.comboBoxRestrictEditing.MaxDropDownItems = 20;
            this.comboBoxRestrictEditing.Name = "comboBoxRestrictEditing";
            this.comboBoxRestrictEditing.Size = new System.Drawing.Size(151, 24);
            this.comboBoxRestrictEditing.TabIndex = 2;
            // 
            // textBoxEncryptionPassword
            // 
            this.textBoxEncryptionPassword.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right))); 
            this.textBoxEncryptionPassword.Location = new System.Drawing.Point(192, 12);
            this.textBoxEncryptionPassword.MaxLength = 32;
            this.textBoxEncryptionPassword.Name = "textBoxEncryptionPassword";
            this.textBoxEncryptionPassword.PasswordChar = '*';
            this.textBoxEncryptionPassword.Size = new System.Drawing.Size(151, 24);
            this.textBoxEncryptionPassword.TabIndex = 1;
            // 
            // textBoxProtectionPassword
            // 
            this.textBoxProtectionPassword.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.textBoxProtectionPassword.Location = new System.Drawing.Point(192, 80);
            this.textBoxProtectionPassword.MaxLength = 32;
            this.textBoxProtectionPassword.Name = "textBoxProtectionPassword";
            this.textBoxProtectionPassword.PasswordChar = '*';
            this.textBoxProtectionPassword.Size = new System.Drawing.Size(151, 24);
            this.textBoxProtectionPassword.TabIndex = 3;
            // 
            // labelRestrictEditing
            // 
            this.labelRestrictEditing.BackFill = default(StiFill);
            this.labelRestrictEditing.Location = new System.Drawing.Point(8, 48);
            this.labelRestrictEditing.Name = "labelRestrictEditing";
            this.labelRestrictEditing.Padding = new Padding(0, 0, 12, 0);
            this.labelRestrictEditing.Size = new System.Drawing.Size(175, 20);
            this.labelRestrictEditing.TabIndex = 28;
            this.labelRestrictEditing.Text = "Restrict Editing";
            this.labelRestrictEditing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelEncryptionPassword
            // 
            this.labelEncryptionPassword.BackFill = default(StiFill);
            this.labelEncryptionPassword.Location = new System.Drawing.Point(8, 15);
            this.labelEncryptionPassword.Name = "labelEncryptionPassword";
            this.labelEncryptionPassword.Padding = new Padding(0, 0, 12, 0);
            this.labelEncryptionPassword.Size = new System.Drawing.Size(175, 20);
            this.labelEncryptionPassword.TabIndex = 0;
            this.labelEncryptionPassword.Text = "User Password";
            this.labelEncryptionPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelProtectionPassword
            // 
            this.labelProtectionPassword.BackFill = default(StiFill);
            this.labelProtectionPassword.Location = new System.Drawing.Point(8, 82);
            this.labelProtectionPassword.Name = "labelProtectionPassword";
            this.labelProtectionPassword.Padding = new Padding(0, 0, 12, 0);
            this.labelProtectionPassword.Size = new System.Drawing.Size(175, 20);
            this.labelProtectionPassword.TabIndex = 0;
            this.labelProtectionPassword.Text = "Owner Password";
            this.labelProtectionPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StiMsOfficeDocumentSecurityControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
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
        #endregion

        #region Constructors
        internal StiMsOfficeDocumentSecurityControl()
        {
            // Must run before LocalizeSuperToolTip, which dereferences the label fields created
            // here.
            InitializeComponent();
            LocalizeSuperToolTip();

            this.BackColor = StiUX.Background;
            DoScaling();
        }
        #endregion
    }
}
