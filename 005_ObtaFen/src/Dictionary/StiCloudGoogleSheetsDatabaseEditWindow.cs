/*
 * Provides a WPF dialog for editing a Google Sheets cloud connection in a report dictionary, with
 * a name, an alias, a client id, a client secret, a spreadsheet id and a first-row-header option.
 * The constructor stores the report and the connection's starting name, then localizes the labels.
 * The focus handlers keep the alias following the name while the two match. The OK handler checks
 * the name before closing with a true result.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Dictionary
{
    public partial class StiCloudGoogleSheetsDatabaseEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Name the connection had when the dialog opened; the OK check compares against it, so an
        /// unchanged name is not reported as a duplicate of itself.
        /// </summary>
        string originalName;
        /// <summary>
        /// Name text captured when the name box gains focus, used to tell whether the alias still
        /// mirrored the name.
        /// </summary>
        string oldValue;
        StiReport report;
        #endregion

        #region Methods
        public void Localize()
        {
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelClientId.Text = Loc.Get("FormDatabaseEdit", "ClientId").Replace(":", "");
            this.labelClientSecret.Text = Loc.Get("FormDatabaseEdit", "ClientSecret").Replace(":", "");
            this.labelSpreadsheetId.Text = Loc.Get("FormDatabaseEdit", "SpreadsheetId").Replace(":", "");

            this.checkBoxFirstRowIsHeader.Content = StiLocalization.Get("FormDatabaseEdit", "FirstRowIsHeader");

            // WPF marks access keys with an underscore, so a localized "&Ok" becomes "_Ok".
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Handlers
        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.oldValue = this.textBoxName.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // If both fields were "Sheets" and the name becomes "Budget", the alias becomes
            // "Budget" too; a custom alias is left alone.
            if (this.oldValue == this.textBoxAlias.Text)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.textBoxName.Focus();
                return;
            }

            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.textBoxName.Focus();
                return;
            }

            DialogResult = true;
        }

        private void This_LostFocus(object sender, RoutedEventArgs e)
        {
            // LostFocus bubbles to the window, so OriginalSource limits this to the name box; it
            // applies the same alias rule.
            if (e.OriginalSource == this.textBoxName && this.oldValue == this.textBoxAlias.Text)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }
        #endregion

        public StiCloudGoogleSheetsDatabaseEditWindow(StiReport report, string originalName)
        {
            InitializeComponent();
            // In the designer there is no report, so the runtime setup is skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.report = report;
            this.originalName = originalName;

            this.HelpUrl = "user-manual/index.html?data_data_dictionary_datasources.htm";
            this.Name = StiWindowHelper.GetName(this);

            this.textBoxName.Focus();
            this.Localize();
        }
    }
}
