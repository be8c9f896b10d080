/*
 * A small modal dialog that creates or renames a category and sets its two parameters-panel
 * switches. The caller passes the current values to the constructor, shows the dialog, and reads
 * the New* properties after it returns OK. OK rejects an empty name. In variable mode, when the
 * report is available, OK also rejects a name already used as a category by any of the report's
 * variables, unless an edited category keeps its own name. A rejected name is flagged next to the
 * text box, focus returns to it, and the dialog stays open.
 */
#region Using
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Linq;

using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
#endregion

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiCategoryEditForm : System.Windows.Forms.Form
    {
        #region Fields
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        /// <summary>
        /// Public, so callers can also read or set the name directly.
        /// </summary>
        public System.Windows.Forms.TextBox tbCategoryName;
        private System.Windows.Forms.Label lbCategoryName;
        /// <summary>
        /// Shows the validation message beside the name box.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider;
        private Stimulsoft.Controls.StiGroupLine glButtons;
        private System.Windows.Forms.CheckBox checkBoxRequestFromUser;
        private System.Windows.Forms.CheckBox checkBoxReadOnly;
        /// <summary>
        /// Left null by the parameterless constructor, in which case the duplicate check is
        /// skipped.
        /// </summary>
        private IStiDesignerBase designer;
        /// <summary>
        /// The name the dialog opened with; OK compares against it so an edited category may keep
        /// its own name.
        /// </summary>
        private string categoryName;
        private bool isEditMode;
        // When set, OK checks the name against the categories of the report's variables.
        private bool isVariableMode;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the name of the category as typed.
        /// </summary>
        public string NewCategoryName => this.tbCategoryName.Text;

        /// <summary>
        /// Gets whether the category is shown on the parameters panel (its RequestFromUser).
        /// </summary>
        public bool NewRequestFromUser => this.checkBoxRequestFromUser.Checked;

        /// <summary>
        /// Gets whether the category is shown collapsed on the parameters panel (its ReadOnly).
        /// </summary>
        public bool NewReadOnly => this.checkBoxReadOnly.Checked;
        #endregion
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Builds the controls, swaps in localized captions outside design mode, and then loads the
        /// stored settings and this form's settings.
        /// </summary>
        public StiCategoryEditForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            if (!this.DesignMode) this.Localize();

            StiSettings.Load();
            StiFormSettings.Load(this);
           
        }

        /// <summary>
        /// Opens the form on the category of the designer's report: its name, whether it is edited (else new), whether
        /// it is a category of variables, and its switches of the parameters panel.
        /// </summary>
        public StiCategoryEditForm(IStiDesignerBase designer, string categoryName, bool isEditMode, bool isVariableMode = false,
            bool requestFromUser = false, bool readOnly = false) : this()
        {
            // Runs after this(), so the controls already exist when they are filled below.
            this.designer = designer;
            this.categoryName = categoryName;
            this.isEditMode = isEditMode;
            this.isVariableMode = isVariableMode;

            this.tbCategoryName.Text = categoryName;
            this.checkBoxRequestFromUser.Checked = requestFromUser;
            this.checkBoxReadOnly.Checked = readOnly;
        }

        private void Localize()
        {
            this.lbCategoryName.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "LabelCategory");
            this.btOk.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel");
            this.checkBoxRequestFromUser.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "ShowOnParametersPanel");
            this.checkBoxReadOnly.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Collapsed");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();          
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiCategoryEditForm));
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.tbCategoryName = new System.Windows.Forms.TextBox();
			this.lbCategoryName = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider();
			this.glButtons = new Stimulsoft.Controls.StiGroupLine();
			this.checkBoxRequestFromUser = new System.Windows.Forms.CheckBox();
			this.checkBoxReadOnly = new System.Windows.Forms.CheckBox();
			this.glButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// btOk
			// 
			this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btOk.Location = new System.Drawing.Point(192, 8);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 0;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(272, 8);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// tbCategoryName
			// 
			this.tbCategoryName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbCategoryName.Location = new System.Drawing.Point(106, 8);
			this.tbCategoryName.Name = "tbCategoryName";
			this.tbCategoryName.Size = new System.Drawing.Size(222, 20);
			this.tbCategoryName.TabIndex = 0;
			this.tbCategoryName.Text = "";
			// 
			// lbCategoryName
			// 
			this.lbCategoryName.Location = new System.Drawing.Point(8, 8);
			this.lbCategoryName.Name = "lbCategoryName";
			this.lbCategoryName.Size = new System.Drawing.Size(96, 20);
			this.lbCategoryName.TabIndex = 3;
			this.lbCategoryName.Text = "Name";
			this.lbCategoryName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkBoxRequestFromUser
			// 
			this.checkBoxRequestFromUser.Location = new System.Drawing.Point(106, 34);
			this.checkBoxRequestFromUser.Name = "checkBoxRequestFromUser";
			this.checkBoxRequestFromUser.Size = new System.Drawing.Size(222, 20);
			this.checkBoxRequestFromUser.TabIndex = 4;
			this.checkBoxRequestFromUser.Text = "Show on parameters panel";
			// 
			// checkBoxReadOnly
			// 
			this.checkBoxReadOnly.Location = new System.Drawing.Point(106, 56);
			this.checkBoxReadOnly.Name = "checkBoxReadOnly";
			this.checkBoxReadOnly.Size = new System.Drawing.Size(222, 20);
			this.checkBoxReadOnly.TabIndex = 5;
			this.checkBoxReadOnly.Text = "Collapsed";
			// 
			// errorProvider
			// 
			this.errorProvider.DataMember = null;
			this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
			// 
			// glButtons
			// 
			this.glButtons.BackColor = System.Drawing.SystemColors.Control;
			this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.btCancel,
																					this.btOk});
			this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.glButtons.Location = new System.Drawing.Point(0, 83);
			this.glButtons.Name = "glButtons";
			this.glButtons.Size = new System.Drawing.Size(354, 40);
			this.glButtons.TabIndex = 1;
			// 
			// StiCategoryEditForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(354, 123);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.glButtons,
																		  this.checkBoxRequestFromUser,
																		  this.checkBoxReadOnly,
																		  this.lbCategoryName,
																		  this.tbCategoryName});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiCategoryEditForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Edit category";
			this.glButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btOk_Click(object sender, System.EventArgs e)
		{           
			if (this.tbCategoryName.Text.Length == 0)
			{
                // The message is built from the localized "field required" text with the localized
                // word for category; no DialogResult is set, so the dialog stays open.
                this.errorProvider.SetError(tbCategoryName, string.Format(StiLocalization.Get("Errors", "FieldRequire"),
                    StiLocalization.Get("PropertyMain", "Category")));
                this.tbCategoryName.Focus();
				return;
			}

			// A category of variables takes a name that no other category of the report's variables has.
			if (this.isVariableMode && this.designer?.Report != null && (!this.isEditMode || this.tbCategoryName.Text != this.categoryName) &&
				this.designer.Report.Dictionary.Variables.Cast<StiVariable>().Any(v => v.Category == this.tbCategoryName.Text))
			{
				// The comparison is exact and case-sensitive. For example, editing "Main" and
				// keeping "Main" passes, but renaming it to "Extra" while some variable's Category
				// is "Extra" lands here.
				this.errorProvider.SetError(tbCategoryName, string.Format(StiLocalization.Get("Errors", "NameExists"), this.tbCategoryName.Text));
				this.tbCategoryName.Focus();
				return;
			}

			// Only a name that passes both checks closes the dialog with OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// Escape reaches this handler too, because btCancel is the form's CancelButton.
			this.DialogResult = DialogResult.Cancel;
			this.Close();		
		}
    }
}
