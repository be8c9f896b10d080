/*
 * Modal dialog for a Google Sheets connection's name, alias, client id, client secret, spreadsheet
 * id and first-row-is-header flag. The constructors keep the report and the name being edited and
 * localize the texts; the three-argument constructor also fills the boxes from a
 * StiGoogleSheetsDatabase. OK closes the dialog only after the name passes the blank and clash
 * checks, while the name box's enter and leave handlers keep the alias in step.
 */
using Stimulsoft.Report.Dictionary;
using System;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Dictionary
{
    public partial class StiGoogleSheetsDatabseEditForm : Form
    {
		#region Fields
		/// <summary>
		/// Report whose connections are searched for a name clash when OK is pressed.
		/// </summary>
		StiReport report;
        string oldValue;
        /// <summary>
        /// Name the connection had when the form opened; null for a new connection.
        /// </summary>
        string originalName;
        #endregion

        #region Methods
        public void Localize()
        {
            this.labelName.Text = Base.Localization.Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Base.Localization.Loc.GetCleaned("Report", "LabelAlias");
            this.labelClientId.Text = Base.Localization.Loc.Get("FormDatabaseEdit", "ClientId");
            this.labelClientSecret.Text = Base.Localization.Loc.Get("FormDatabaseEdit", "ClientSecret");
            this.labelSpreadsheetId.Text = Base.Localization.Loc.Get("FormDatabaseEdit", "SpreadsheetId");
            this.checkBoxFirstRowIsHeader.Text = StiLocalization.Get("FormDatabaseEdit", "FirstRowIsHeader");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private bool IsEditMode()
        {
            return originalName != null;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // A blank or whitespace-only name marks the name box with an error, focuses it and
            // returns, so the dialog stays open.
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameRequire);
                this.tbName.Focus();
                return;
            }

            // A name equal to originalName skips the clash check. Editing "Sheets1" without
            // renaming it passes, while a new form, whose originalName is null, rejects any name
            // already in the report.
            if (this.tbName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.tbName.Text))
            {
                this.errorProvider.SetError(this.tbName, StiFieldChecker.NameExists(this.tbName.Text));
                this.tbName.Focus();
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        private void OnNameEnter(object sender, System.EventArgs e)
        {
            this.oldValue = this.tbName.Text;
        }

        private void OnNameLeave(object sender, System.EventArgs e)
        {
            // If the alias still equals the name held on entry, the alias follows the new name.
            // With name and alias both "A", changing the name to "B" makes the alias "B"; an alias
            // of "X" stays "X".
            if (this.oldValue == this.tbAlias.Text)
                this.tbAlias.Text = this.tbName.Text;
        }

        private void ThisHelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser("user-manual/data_data_dictionary_connection.htm");
        }
        #endregion

        #region New
        public StiGoogleSheetsDatabseEditForm(StiReport report, string originalName)
        {
            this.DoubleBuffered = true;

            this.InitializeComponent();

            // In the Windows Forms designer the constructor stops here, leaving report and
            // originalName unset and the texts as InitializeComponent set them.
            if (this.DesignMode) return;

            this.report = report;
            this.originalName = originalName;

            this.ShowIcon = false;
            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;

            this.Localize();
        }

        /// <summary>
        /// The form of the database, its boxes filled from the database's settings.
        /// </summary>
        public StiGoogleSheetsDatabseEditForm(StiReport report, string originalName, StiGoogleSheetsDatabase database) : this(report, originalName)
        {
            // Runs after the chained constructor has localized the form, so these values replace
            // the defaults; a null database throws here.
            this.textBoxClientId.Text = database.ClientId;
            this.textBoxClientSecret.Text = database.ClientSecret;
            this.textBoxSpreadsheetId.Text = database.SpreadsheetId;
            this.checkBoxFirstRowIsHeader.Checked = database.FirstRowIsHeader;
        }
		#endregion
	}
}
