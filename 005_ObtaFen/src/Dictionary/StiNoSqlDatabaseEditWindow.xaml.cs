/*
 * A WPF dialog for editing a NoSQL database entry's name, alias and connection string. The
 * constructor stores the designer control and database, shows the build button only when the
 * database can edit its connection string, then sets the button images and localized texts. The
 * test button runs the database adapter's connection test on a background task and shows the
 * result only if the window is still open. OK checks that a name was entered and marks the report
 * as modified before setting DialogResult. While the name and alias match, editing the name also
 * updates the alias.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helper;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiNoSqlDatabaseEditWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiNoSqlDatabase database;
        /// <summary>
        /// Set when the name box gains focus: true when the name and alias matched at that moment,
        /// so leaving the box copies the new name into the alias.
        /// </summary>
        private bool isEqualNameAlias;
        /// <summary>
        /// Set in Closing so that a connection test finishing after the window closes does not open
        /// a message box.
        /// </summary>
        private bool isClosed;
        #endregion

        #region Constructors
        public StiNoSqlDatabaseEditWindow(StiDesignerControl designerControl, StiNoSqlDatabase database)
        {
            this.InitializeComponent();

            // In the XAML designer there is no real database or designer control, so the setup
            // that uses them is skipped.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            Icon = StiDesignerIconHelper.Get();
            HelpUrl = StiHelpProvider.Designer.DictionaryConnection;

            this.designerControl = designerControl;
            this.database = database;
            this.buttonBuild.Visibility = database.CanEditConnectionString
                ? Visibility.Visible : Visibility.Collapsed;

            DoScaling();
            Localize();
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");

            this.groupBoxConnectionString.Header = StiLocalization.Get("FormDatabaseEdit", "ConnectionString");
            this.checkBoxPromptUserNameAndPassword.Content = StiLocalization.Get("FormDatabaseEdit", "PromptUserNameAndPassword");

            // The tooltip holds the connector's sample connection string, and the info button's
            // click handler copies this text into the connection string box.
            this.buttonInfoConnectionString.ToolTip = database.CreateNoSqlConnector().GetSampleConnectionString();
        }

        private void DoScaling()
        {
            buttonClean.Content = StiControlsWpfImages.Editor.ClearContent().ToImage();
            buttonTest.Content = StiControlsWpfImages.Actions.Check().ToImage();
            buttonInfoConnectionString.Content = StiControlsWpfImages.SystemParts.Information().ToImage();
            buttonBuild.Content = StiControlsWpfImages.Actions.Build().ToImage();
        }

        private Task<string> TestConnectionAsync(string connectionString)
        {
            // Task.Run keeps the possibly slow test off the UI thread, so the window stays
            // responsive while it runs.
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
            // Removing the handler means the name box gets the initial focus only on the first
            // Loaded event.
            this.Loaded -= new RoutedEventHandler(this.This_Loaded);
            this.textBoxName.Focus();
        }

        private void This_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            isClosed = true;
        }

        private void This_Down(object sender, KeyEventArgs e)
        {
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
            // A name of only whitespace counts as empty. For example, "  " trims to length 0, so
            // the error is shown and the window stays open.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"),
                    StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));

                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();

                return;
            }
            this.error.Visibility = Visibility.Collapsed;

            // The designer control or its report may be null, and in that case the OK still
            // succeeds without marking anything modified.
            if (designerControl != null && designerControl.Report != null)
                designerControl.Report.IsModified = true;

            // For a window shown as a dialog, setting this closes it and returns true to the
            // caller.
            this.DialogResult = true;
        }

        private async void ButtonTest_Click(object sender, RoutedEventArgs e)
        {
            string result = await TestConnectionAsync(this.textBoxConnectionString.Text);
            // If the user closed the window during the test, the result is discarded.
            if (!isClosed)
                StiMessageBox.Show(this, result, this.Title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void ButtonBuild_Click(object sender, RoutedEventArgs e)
        {
            // The current text is passed in, and the text box takes whatever string comes back.
            this.textBoxConnectionString.Text = database.EditConnectionString(this.textBoxConnectionString.Text);
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            // For example, name "Db1" and alias "Db1" give true, so renaming to "Orders" also sets
            // the alias to "Orders". An alias of "X" stays as it is.
            isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (isEqualNameAlias)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void ButtonClean_Click(object sender, RoutedEventArgs e)
        {
            this.textBoxConnectionString.Text = string.Empty;
        }

        private void ButtonInfoConnectionString_Click(object sender, RoutedEventArgs e)
        {
            // This relies on Localize having set the tooltip to the sample connection string.
            this.textBoxConnectionString.Text = this.buttonInfoConnectionString.ToolTip.ToString();
            this.textBoxConnectionString.Focus();
        }
        #endregion
    }
}
