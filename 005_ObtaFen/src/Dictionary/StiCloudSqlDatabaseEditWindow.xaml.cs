/*
 * Backs a modal WPF dialog that edits an SQL connection's name, alias and connection string. OData
 * databases show a V3 option in place of the user name and password prompt. The constructor keeps
 * the designer's report and the connection's original name, and OK uses them to reject a rename to
 * a name already taken. Connection tests run on a worker thread, only one at a time, and the
 * result string is compared with the localized success text to choose the message icon. A flag set
 * on Closing stops results from showing after the window has closed, and Enter goes through the
 * same OK validation as the button.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf.Images;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiCloudSqlDatabaseEditWindow :
        StiWindow
    {
        #region Fields
        /// <summary>
        /// The name the connection had when the dialog opened; a name equal to it skips the
        /// duplicate check.
        /// </summary>
        private string originalName;

        private StiDesignerControl designerControl;

        private StiSqlDatabase database;

        /// <summary>
        /// The report searched for existing connection names when OK is pressed.
        /// </summary>
        private StiReport report;

        private bool isEqualNameAlias;

        /// <summary>
        /// True while a test is running, so further clicks on Test return at once.
        /// </summary>
        private bool lockTestConnection;

        private bool isClosed;
        #endregion

        #region Methods
        public void Localize()
        {
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            groupBoxConnectionString.Header = StiLocalization.Get("FormDatabaseEdit", "ConnectionString");
            checkBoxPromptUserNameAndPassword.Content = StiLocalization.Get("FormDatabaseEdit", "PromptUserNameAndPassword");
            // Needs database to be set; the tooltip also serves as the source of the info button's
            // sample text.
            this.buttonInfoConnectionString.ToolTip = database.CreateSqlConnector().GetSampleConnectionString();
        }

        private void DoScale()
        {
            buttonBuildConnectionString.Content = StiDesignerWpfImages.Actions.Build().ToDesignerImage();
            buttonClean.Content = StiDesignerWpfImages.Editor.ClearContent().ToDesignerImage();
            buttonTest.Content = StiDesignerWpfImages.Checker.Check().ToDesignerImage();
            buttonInfoConnectionString.Content = StiReportWpfImages.Editor.Information().ToReportWpfImage();
        }

        private Task<string> TestConnectionAsync(string connectionString)
        {
            return Task.Run(() => TestConnectionAsyncPrivate(connectionString));
        }

        private string TestConnectionAsyncPrivate(string connectionString)
        {
            // Returns a message string rather than a flag; ButtonTest_Click judges success by
            // comparing it with the localized success text.
            return database.GetDataAdapter().TestConnection(connectionString);
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(This_Loaded);
            this.textBoxName.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms through the OK handler so both name checks run; Escape cancels.
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                this.ButtonOK_Click(this, new RoutedEventArgs());
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Closing(object sender, CancelEventArgs e)
        {
            this.isClosed = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            else if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "NameExists"), this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            // Hides any error left over from an earlier failed attempt.
            this.error.Visibility = Visibility.Hidden;

            if (this.designerControl != null && this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }
            this.DialogResult = true;
        }

        private async void ButtonTest_Click(object sender, RoutedEventArgs e)
        {
            if (this.lockTestConnection)
                return;

            // Taken before the await, so a second click during the test hits the check above.
            this.lockTestConnection = true;

            var result = await this.TestConnectionAsync(this.textBoxConnectionString.Text);
            // Any result other than the exact localized success text gets the error icon.
            var isSuccess = (result == StiLocalization.Get("DesignerFx", "ConnectionSuccessfull"));
            if (!this.isClosed)
                CloudMessageBox.Show(this, result, StiLocalization.Get("DesignerFx", "TestConnection"),
                                     MessageBoxButton.OK, isSuccess ? MessageBoxImage.Information : MessageBoxImage.Error);

            // Released after the result is handled, so another test can start.
            this.lockTestConnection = false;
        }

        private void ButtonBuild_Click(object sender, RoutedEventArgs e)
        {
            this.textBoxConnectionString.Text = this.database.EditConnectionString(this.textBoxConnectionString.Text);
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // The alias follows the renamed name only if it matched the name when editing began;
            // otherwise it is left as it was.
            if (this.isEqualNameAlias) this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void ButtonClean_Click(object sender, RoutedEventArgs e)
        {
            this.textBoxConnectionString.Text = string.Empty;
        }
        
        private void ButtonInfoConnectionString_Click(object sender, RoutedEventArgs e)
        {
            // Copies the sample string that Localize stored in the tooltip, replacing the current
            // text.
            this.textBoxConnectionString.Text = this.buttonInfoConnectionString.ToolTip.ToString();
            this.textBoxConnectionString.Focus();
        }
        #endregion

        #region ctor
        public StiCloudSqlDatabaseEditWindow(StiDesignerControl designerControl, StiSqlDatabase database, string originalName)
        {
            this.InitializeComponent();
            // In the XAML designer nothing is passed in, so setup stops after the controls are
            // built.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = @"user-manual/data_data_dictionary_connection.htm";
            this.designerControl = designerControl;
            // report has not been assigned yet at this point, so it takes the designer's report,
            // which OK searches for duplicate names.
            this.report = this.report == null ? designerControl.Report : this.report;
            this.originalName = originalName;
            this.database = database;
            
            if (database is StiODataDatabase)
                this.checkBoxPromptUserNameAndPassword.Visibility = Visibility.Collapsed;

            // The build button appears only when the database can edit its own connection string.
            this.buttonBuildConnectionString.Visibility = database.CanEditConnectionString ? Visibility.Visible : Visibility.Collapsed;

            // OData connections hide the credentials prompt and show the V3 checkbox.
            if (database is StiODataDatabase)
            {
                this.checkBoxPromptUserNameAndPassword.Visibility = Visibility.Collapsed;
                this.checkBoxODataV3.Visibility = Visibility.Visible;
            }

            this.DoScale();
            // Runs last because it reads the database's connector to get the sample connection
            // string.
            this.Localize();
        }
        #endregion
    }
}
