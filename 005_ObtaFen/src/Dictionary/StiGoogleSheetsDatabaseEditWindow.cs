/*
 * Provides a dialog for entering a Google Sheets connection's name, alias, client credentials,
 * spreadsheet id and first-row-header option. While the user edits the name, the alias follows it
 * only if the alias still matched the name captured when the name box got focus. The OK button
 * runs the name checks against the report's connections before closing with a true result.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Help;

namespace ObtaFen.Dictionary
{
    public partial class StiGoogleSheetsDatabaseEditWindow : StiWindow
    {
        /// <summary>
        /// Connection name when the dialog opened; OK skips the duplicate check while the name
        /// still equals it.
        /// </summary>
        private string originalName = null;
        /// <summary>
        /// Name text captured on focus; the alias is synced only if it still equals this value.
        /// </summary>
        private string oldValue = null;
        private StiReport report = null;

        public StiGoogleSheetsDatabaseEditWindow(StiReport report, string originalName)
        {
            InitializeComponent();

            // In the designer there is no report, so setup stops here and only the markup renders.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.report = report;
            this.originalName = originalName;

            Icon = StiDesignerIconHelper.Get();
            HelpUrl = StiHelpProvider.Report.DictionaryDatasources;

            Name = StiWindowHelper.GetName(this);
            textBoxName.Focus();

            Localize();
        }

        public void Localize()
        {
            // Colons are stripped from the localized captions.
            labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");

            labelClientId.Text = Loc.Get("FormDatabaseEdit", "ClientId").Replace(":", "");
            labelClientSecret.Text = Loc.Get("FormDatabaseEdit", "ClientSecret").Replace(":", "");
            labelSpreadsheetId.Text = Loc.Get("FormDatabaseEdit", "SpreadsheetId").Replace(":", "");
            checkBoxFirstRowIsHeader.Content = StiLocalization.Get("FormDatabaseEdit", "FirstRowIsHeader");

            // "&" becomes "_" because WPF marks access keys with an underscore.
            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.oldValue = textBoxName.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // Example: name and alias both "Sheet1", the user types "Budget", and the alias
            // becomes "Budget"; an alias of "Custom" stays unchanged.
            if (oldValue == textBoxAlias.Text)
                textBoxAlias.Text = textBoxName.Text;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // A blank or whitespace-only name shows an error and keeps the dialog open.
            if (textBoxName.Text.Trim().Length == 0)
            {
                error.Text = StiFieldChecker.NameRequire;
                textBoxName.Focus();
                return;
            }

            // Checks uniqueness only for a changed name, so an unchanged connection does not
            // collide with itself.
            if (textBoxName.Text != originalName)
            {
                if (StiNameCreation.IsConnectionNameExists(report, textBoxName.Text))
                {
                    error.Text = StiFieldChecker.NameExists(textBoxName.Text);
                    textBoxName.Focus();
                    return;
                }
            }

            // Setting DialogResult closes the window and reports success.
            DialogResult = true;
        }

        private void This_LostFocus(object sender, RoutedEventArgs e)
        {
            // Window-level copy of the alias sync, limited to focus loss that comes from the name
            // box.
            if (e.OriginalSource == textBoxName && oldValue == textBoxAlias.Text)
                textBoxAlias.Text = textBoxName.Text;
        }
    }
}
