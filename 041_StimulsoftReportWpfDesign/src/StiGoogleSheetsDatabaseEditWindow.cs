/*
 * Edits the name and alias of a Google Sheets connection in a report dictionary and closes with a
 * true DialogResult only when the name passes validation. The constructor stores the report and
 * the connection's original name, which the OK handler uses to check that the name is unique. The
 * focus handlers form a pair: GotFocus records the name before editing, and the LostFocus handlers
 * use that value to decide whether the alias should follow the new name.
 */
namespace Stimulsoft.Report.WpfDesign {
    #region Using
    using Helpers;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Licenses;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Controls.Wpf;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Controls.Wpf.Helpers;
    using Stimulsoft.Controls.Wpf.Images;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Help;
    using Stimulsoft.Report.Helpers;
    using Stimulsoft.Report.WpfDesign.Helpers;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    #endregion

    public partial class StiGoogleSheetsDatabaseEditWindow : StiWindow {
        #region Fields
        /// <summary>
        /// Name of the connection being edited; a name equal to it skips the uniqueness check, so
        /// saving without renaming is allowed.
        /// </summary>
        private string originalName;

        /// <summary>
        /// Name text captured when the name box gains focus, used later to tell whether the alias
        /// was still mirroring the name.
        /// </summary>
        private string oldValue;

        private StiReport report;
        #endregion

        #region Methods
        public void Localize() {
            this.labelName.Text = StiLocalization.Get("Report", "LabelName");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias");

            this.labelClientId.Text = Loc.Get("FormDatabaseEdit", "ClientId");
            this.labelClientSecret.Text = Loc.Get("FormDatabaseEdit", "ClientSecret");
            this.labelSpreadsheetId.Text = Loc.Get("FormDatabaseEdit", "SpreadsheetId");
            this.checkBoxFirstRowIsHeader.Content = StiLocalization.Get("FormDatabaseEdit", "FirstRowIsHeader");

            // Localized captions mark access keys with "&" while WPF uses "_", so the marker is
            // swapped to keep the mnemonic working.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Handlers
        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e) {
            this.oldValue = this.textBoxName.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e) {
            // Example: name and alias both "Sheets1", user types "Orders"; on leaving, oldValue
            // "Sheets1" equals the alias, so the alias becomes "Orders"; a custom alias stays
            // untouched.
            if (this.oldValue == this.textBoxAlias.Text)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e) {
            // A whitespace-only name is rejected: the error text is shown, focus returns to the
            // name box and the window stays open.
            if (this.textBoxName.Text.Trim().Length == 0) {
                this.error.Text = StiFieldChecker.NameRequire;
                this.textBoxName.Focus();
                return;
            }

            // The ordinal comparison with originalName means only a changed name is looked up
            // among the report's connections.
            if (this.textBoxName.Text != this.originalName &&
                StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text)) {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.textBoxName.Focus();
                return;
            }

            // Setting DialogResult closes the modal window and makes ShowDialog return true.
            this.DialogResult = true;
        }

        /// <summary>
        /// Fires for any bubbled LostFocus; the OriginalSource check limits the copy to the name
        /// box, and the alias follows the name only if it still equaled the pre-edit name.
        /// </summary>
        private void This_LostFocus(object sender, RoutedEventArgs e) {
            if (e.OriginalSource == this.textBoxName && this.oldValue == this.textBoxAlias.Text)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e) {
        }

        #endregion

        public StiGoogleSheetsDatabaseEditWindow(StiReport report, string originalName) {
            this.InitializeComponent();

            // In the XAML designer no report exists, so all runtime setup is skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.report = report;
            this.originalName = originalName;
            this.HelpUrl = StiHelpProvider.Report.DictionaryDatasources;
            this.Name = StiWindowHelper.GetName(this);
            this.textBoxName.Focus();
            this.Localize();
        }
    }
}
