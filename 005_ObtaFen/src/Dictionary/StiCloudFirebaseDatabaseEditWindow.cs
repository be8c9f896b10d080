/*
 * A WPF dialog that edits the name, alias, database secret and data URL of a Firebase connection.
 * OK checks that the name is non-blank and, unless unchanged from originalName, not used by
 * another connection in the report. It then hides the error, marks the designer's report modified
 * and closes with DialogResult true. Escape and Cancel close without accepting.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report;

namespace ObtaFen.Dictionary
{
    #region StiCloudFirebaseDatabaseEditWindow

    public sealed partial class StiCloudFirebaseDatabaseEditWindow : StiWindow
    {
        #region Methods
        public void Localize()
        {
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            // The name and alias labels use the cleaned lookup, while the secret and URL labels
            // show their text as returned.
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelAuthSecret.Text = Loc.Get("FormDatabaseEdit", "DatabaseSecret");
            this.labelBasePath.Text = Loc.Get("PropertyMain", "DataUrl");
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing means focus is set to the name box only on the first load.
            this.Loaded -= This_Loaded;

            this.textBoxName.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // A blank or whitespace-only name shows the required-name error and returns focus to
            // the name box.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            else if (this.textBoxName.Text != originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // Reached only after both checks pass, so a leftover error message is cleared before
            // closing.
            this.error.Visibility = Visibility.Collapsed;

            if (this.designerControl != null && this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            DialogResult = true;
        }

        /// <summary>
        /// Set by the constructor. originalName is null for a new connection.
        /// </summary>
        private string originalName;
        private StiReport report;
        private StiDesignerControl designerControl;
        private bool isEqualNameAlias;

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            // Records whether the alias still mirrors the name when editing of the name begins.
            isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // The alias is overwritten only when it matched the name on focus, so a custom alias
            // is kept.
            if (this.isEqualNameAlias)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
        }
        #endregion

        #region Constructors
        public StiCloudFirebaseDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
        {
            InitializeComponent();
            // In the XAML designer the constructor stops here, leaving the fields unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            // A null report falls back to the designer's report, which then needs a non-null
            // designerControl.
            this.report = report == null ? designerControl.Report : report;
            this.originalName = originalName;
            this.designerControl = designerControl;
            this.HelpUrl = "user-manual/index.html?data_data_dictionary_datasources.htm";

            Localize();
        }
        #endregion

    }
    #endregion
}
