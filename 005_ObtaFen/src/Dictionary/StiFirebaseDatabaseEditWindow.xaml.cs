/*
 * Provides a dialog for editing a Firebase database connection's name, alias, secret and data URL.
 * The constructor resolves which report to check against and localizes the labels. The OK button,
 * or Enter, validates the name and sets the dialog result; Cancel, or Escape, closes without one.
 * While the name is being edited, the alias follows it only if the two matched when the name box
 * got focus.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Help;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiFirebaseDatabaseEditWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Fields
        /// <summary>
        /// Keeps the connection's name from before editing, so an unchanged name is not rejected as
        /// a duplicate of itself.
        /// </summary>
        string originalName;
        StiReport report;
        StiDesignerControl designerControl;
        /// <summary>
        /// Written when the name box gets focus and read when it loses focus.
        /// </summary>
        bool isEqualNameAlias;
        #endregion

        #region Methods
        public void Localize()
        {
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelAuthSecret.Text = Loc.Get("FormDatabaseEdit", "DatabaseSecret");
            this.labelBasePath.Text = Loc.Get("PropertyMain", "DataUrl");
        }
        #endregion

        public StiFirebaseDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
        {
            this.InitializeComponent();
            // In the designer surface, setup stops here and the fields stay unset.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Icon = Helpers.StiDesignerIconHelper.Get();

            // When no report is passed, the designer control's current report is used for the
            // uniqueness check.
            this.report = report == null ? designerControl.Report : report;
            this.originalName = originalName;
            this.designerControl = designerControl;
            this.HelpUrl = StiHelpProvider.Report.DictionaryDatasources;
            this.Localize();
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing means the name box takes focus only on the first load.
            this.Loaded -= this.This_Loaded;
            this.textBoxName.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                // Enter goes through the same validation as clicking OK.
                this.ButtonOK_Click(this.buttonOK, new RoutedEventArgs());
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Trimming rejects a name made only of spaces.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // The comparison is exact, so re-entering "Fb1" unchanged skips the lookup, while
            // "fb1" is checked against existing connections.
            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            this.error.Visibility = Visibility.Collapsed;
            if (this.designerControl != null && this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;
            // For a window shown as a dialog, WPF closes it when DialogResult is set.
            this.DialogResult = true;
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // With name "A" and alias "A", typing "B" makes the alias "B"; an alias of "X" is left
            // unchanged.
            if (this.isEqualNameAlias)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
