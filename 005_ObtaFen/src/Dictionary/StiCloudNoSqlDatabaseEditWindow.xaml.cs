/*
 * Backs a modal WPF dialog that edits a NoSQL connection's name, alias and connection string. The
 * constructor stores the designer and the database, hides the build button when the database
 * cannot edit its string, then sets the icons and localized text. Localize needs the database
 * already set, because it reads a sample connection string from the database's connector.
 * Connection tests run on a worker thread and show their result only while the window is still
 * open, which a flag set on Closing tracks. OK requires a non-blank name, marks the designer's
 * report as modified and closes with a true DialogResult.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf.Images;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiCloudNoSqlDatabaseEditWindow :
        StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;

        /// <summary>
        /// Set once in the constructor: its connector supplies the sample connection string and its
        /// data adapter runs the connection tests.
        /// </summary>
        private StiNoSqlDatabase database;

        /// <summary>
        /// Records whether name and alias matched when the name box got focus; this decides if the
        /// alias follows the name when focus leaves it.
        /// </summary>
        private bool isEqualNameAlias;

        /// <summary>
        /// Set on Closing, so that a test finishing after the window has closed shows no message.
        /// </summary>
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
            // The sample string is kept in the tooltip, and the info button later copies it from
            // there into the connection string box.
            this.buttonInfoConnectionString.ToolTip = database.CreateNoSqlConnector().GetSampleConnectionString();
        }

        private void DoScale()
        {
            buttonClean.Content = StiDesignerWpfImages.Editor.ClearContent().ToDesignerImage();
            buttonTest.Content = StiDesignerWpfImages.Checker.Check().ToDesignerImage();
            buttonInfoConnectionString.Content = StiReportWpfImages.Editor.Information().ToReportWpfImage();
            buttonBuild.Content = StiDesignerWpfImages.Actions.Build().ToDesignerImage();
        }

        private Task<string> TestConnectionAsync(string connectionString)
        {
            // Runs the adapter's test on a thread-pool thread so the UI stays responsive; the
            // returned string is the message shown to the user.
            return Task.Run(() => TestConnectionAsyncPrivate(connectionString));
        }

        private string TestConnectionAsyncPrivate(string connectionString)
        {
            return database.GetDataAdapter().TestConnection(connectionString);
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing the handler means the name box gets focus only on the first load.
            this.Loaded -= new RoutedEventHandler(This_Loaded);
            this.textBoxName.Focus();
        }

        private void This_Closing(object sender, CancelEventArgs e)
        {
            this.isClosed = true;
        }

        private void This_Down(object sender, KeyEventArgs e)
        {
            // Escape closes without DialogResult, so it acts as cancel and skips the required-name
            // check on OK.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Trim makes a name made only of spaces count as empty.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            this.error.Visibility = Visibility.Hidden;

            // The report is flagged as changed before DialogResult is set to true, which closes
            // the modal dialog.
            if (this.designerControl != null && this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }
            this.DialogResult = true;
        }

        private async void ButtonTest_Click(object sender, RoutedEventArgs e)
        {
            // The await resumes on the UI thread, so the isClosed check and the message box below
            // run on that thread.
            var result = await this.TestConnectionAsync(this.textBoxConnectionString.Text);
            if (!this.isClosed)
                CloudMessageBox.Show(this, result, this.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            
        }

        private void ButtonBuild_Click(object sender, RoutedEventArgs e)
        {
            // The database's own editor receives the current text, and the string it returns
            // replaces that text.
            this.textBoxConnectionString.Text = this.database.EditConnectionString(this.textBoxConnectionString.Text);
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // Example: name and alias are both 'Conn1' and the user types 'Sales' into the name;
            // on leaving the box, the alias becomes 'Sales'. Had the alias been 'Main', it would
            // stay 'Main'.
            if (this.isEqualNameAlias) this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void ButtonClean_Click(object sender, RoutedEventArgs e)
        {
            this.textBoxConnectionString.Text = string.Empty;
        }
        
        private void ButtonInfoConnectionString_Click(object sender, RoutedEventArgs e)
        {
            // Copies the sample string that Localize put in the tooltip, replacing whatever the
            // user had typed.
            this.textBoxConnectionString.Text = this.buttonInfoConnectionString.ToolTip.ToString();
            this.textBoxConnectionString.Focus();
        }
        #endregion

        #region ctor
        public StiCloudNoSqlDatabaseEditWindow(StiDesignerControl designerControl, StiNoSqlDatabase database)
        {
            this.InitializeComponent();          
            // In the XAML designer no database is passed, so setup stops once the controls are
            // built.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = @"user-manual/data_data_dictionary_connection.htm";
            this.designerControl = designerControl;
            this.database = database;
            this.buttonBuild.Visibility = database.CanEditConnectionString ? Visibility.Visible : Visibility.Collapsed;

            this.DoScale();
            this.Localize();
        }
        #endregion
    }
}
