/*
 * Modal dialog for choosing a neutral culture. The constructor fills a sorted drop-down list with
 * every neutral culture that has a non-empty name, each wrapped so it shows its display name
 * followed by its code. OK closes the form with DialogResult.OK only when an item is chosen, and
 * the caller then reads SelectedCultureName.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design
{
	public class StiAddCultureForm : System.Windows.Forms.Form
	{
		#region Data
        private Stimulsoft.Controls.StiGroupLine groupLineButtons;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelName;
        public System.Windows.Forms.ComboBox comboBoxCultures;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.ComponentModel.Container components;
		#endregion

		private class CultureWrapper
		{
			public CultureInfo Culture;

			public override string ToString()
			{
				// For a culture named de, this gives its display name followed by "[de]".
				return string.Format("{0} [{1}]", Culture.DisplayName, Culture.Name);
			}

			public CultureWrapper(CultureInfo culture)
			{
				Culture = culture;
			}
		}

		public StiAddCultureForm()
		{
			InitializeComponent();

			comboBoxCultures.Items.Clear();
			CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
			foreach (CultureInfo culture in cultures)
			{
				// The invariant culture has an empty name and is left out.
				if (culture.Name.Length > 0)
					comboBoxCultures.Items.Add(new CultureWrapper(culture));
			}

			Localize();
		}

		private void Localize()
		{
			this.Text = StiLocalization.Get("FormGlobalizationEditor", "title");
			this.labelName.Text = StiLocalization.Get("PropertyMain", "Name");
			this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( StiAddCultureForm ) );
            this.groupLineButtons = new Stimulsoft.Controls.StiGroupLine();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelName = new System.Windows.Forms.Label();
            this.comboBoxCultures = new System.Windows.Forms.ComboBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider();
            this.groupLineButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupLineButtons
            // 
            this.groupLineButtons.BackColor = System.Drawing.SystemColors.Control;
            this.groupLineButtons.Controls.Add( this.buttonOk );
            this.groupLineButtons.Controls.Add( this.buttonCancel );
            this.groupLineButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupLineButtons.Location = new System.Drawing.Point( 0, 40 );
            this.groupLineButtons.Name = "groupLineButtons";
            this.groupLineButtons.Size = new System.Drawing.Size( 314, 40 );
            this.groupLineButtons.TabIndex = 1;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonOk.Location = new System.Drawing.Point( 152, 8 );
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.Click += new System.EventHandler( this.buttonOk_Click );
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point( 232, 8 );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            // 
            // labelName
            // 
            this.labelName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelName.Location = new System.Drawing.Point( 8, 8 );
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size( 112, 20 );
            this.labelName.TabIndex = 2;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxCultures
            // 
            this.comboBoxCultures.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxCultures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCultures.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboBoxCultures.Location = new System.Drawing.Point( 120, 8 );
            this.comboBoxCultures.MaxDropDownItems = 20;
            this.comboBoxCultures.Name = "comboBoxCultures";
            this.comboBoxCultures.Size = new System.Drawing.Size( 184, 21 );
            this.comboBoxCultures.Sorted = true;
            this.comboBoxCultures.TabIndex = 0;
            // 
            // errorProvider
            // 
            this.errorProvider.DataMember = null;
            this.errorProvider.Icon = ( (System.Drawing.Icon)( resources.GetObject( "errorProvider.Icon" ) ) );
            // 
            // StiAddCultureForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size( 314, 80 );
            this.Controls.Add( this.labelName );
            this.Controls.Add( this.comboBoxCultures );
            this.Controls.Add( this.groupLineButtons );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiAddCultureForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Culture";
            this.groupLineButtons.ResumeLayout( false );
            this.ResumeLayout( false );

		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns null when no culture is selected.
		/// </summary>
		internal string SelectedCultureName
		{
			get 
			{
				CultureWrapper selectedCultureWrapper = comboBoxCultures.SelectedItem as CultureWrapper;
				if (selectedCultureWrapper != null)
					return selectedCultureWrapper.Culture.Name;

				return null;
			}
		}

		#endregion

		#region Event Handlers
		
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// The list allows no typing, so empty text means nothing was chosen. In that case the
			// error icon is set next to the list and the dialog stays open.
			if (comboBoxCultures.Text.Trim().Length == 0)
			{
				errorProvider.SetError(comboBoxCultures, 
					string.Format(StiLocalization.Get("Errors", "FieldRequire"), 
					StiLocalization.Get("PropertyMain", "Name")));

				comboBoxCultures.Focus();
				return;
			}

			this.DialogResult	= DialogResult.OK;
			this.Close();
		}

		#endregion	
	}
}
