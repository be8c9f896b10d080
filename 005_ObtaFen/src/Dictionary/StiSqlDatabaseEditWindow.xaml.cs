/*
 * Provides a WPF dialog for editing a SQL connection in the report dictionary: its name, alias and
 * connection string, plus a version selector and request headers for OData databases. The
 * constructor stores the designer control, report and database, shows or hides the OData-only
 * controls, then loads button images and localized text. Localize reads the database, so it runs
 * only after the database field is assigned. OK rejects an empty name or a name already used by
 * another connection, marks the designer's report as modified and closes with a true result. The
 * connection test runs on a worker thread, and a lock flag and a closed flag keep it from running
 * twice or showing a result over a closed window.
 */
using System;
using System.IO.Packaging;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Threading.Tasks;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Styles;
using System.Windows.Input;
using Key = System.Windows.Input.Key;
using Stimulsoft.Report.Components;
using ObtaFen.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Orientation = System.Windows.Controls.Orientation;
using FontStyles = System.Windows.FontStyles;
using ColorConverter = System.Windows.Media.ColorConverter;
using Binding = System.Windows.Data.Binding;
using ObtaFen;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiSqlDatabaseEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// The name the connection had when the dialog opened; OK skips the duplicate-name check
        /// when the typed name still equals it, so a connection can keep its own name.
        /// </summary>
        private string originalName;
        private StiDesignerControl designerControl;
        private StiSqlDatabase database;
        private StiReport report;
        /// <summary>
        /// Captured when the name box gains focus; if name and alias matched then, leaving the name
        /// box copies the new name into the alias.
        /// </summary>
        private bool isEqualNameAlias;
        /// <summary>
        /// True while a connection test is awaiting its result; further Test clicks return at once
        /// instead of starting parallel tests.
        /// </summary>
        private bool lockTestConnection;
        /// <summary>
        /// Set when the window starts closing, so a test result that arrives later is not shown in
        /// a message box owned by a closed window.
        /// </summary>
        private bool isClosed;
        #endregion

        #region Methods      
        /// <summary>
        /// Strips "&amp;" from button captions and ":" from label texts before assigning them.
        /// </summary>
        public void Localize()
        {
            //Localization.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelVersion.Text = StiLocalization.Get("PropertyMain", "Version");
            this.labelHeaders.Text = StiLocalization.Get("PropertyMain", "Headers");
            this.groupBoxConnectionString.Header = StiLocalization.Get("FormDatabaseEdit", "ConnectionString");
            this.checkBoxPromptUserNameAndPassword.Content = StiLocalization.Get("FormDatabaseEdit", "PromptUserNameAndPassword");
            this.buttonBuild.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Build").Replace("...", string.Empty), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.buttonClean.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Gui", "monthcalendar_clearbutton"), System.Windows.Controls.Primitives.PlacementMode.Bottom);

            // The info button's tooltip is a two-row grid: a bold heading above the sample
            // connection string of a connector created with a null argument.
            var header = new System.Windows.Controls.TextBlock
            {
                FontWeight = FontWeights.SemiBold,
                Text = StiLocalization.Get("FormDatabaseEdit", "InsertSampleConnectionString"),
                Margin = new Thickness(0, 0, 0, 6)
            };

            var description = new System.Windows.Controls.TextBlock
            {
                TextWrapping = TextWrapping.WrapWithOverflow,
                Text = this.database.CreateSqlConnector(null).GetSampleConnectionString()
            };
            // Places the sample string in the grid's second row, under the heading.
            description.SetValue(Grid.RowProperty, 1);

            var grid = new System.Windows.Controls.Grid();
            grid.Margin = new Thickness(6);
            grid.MinWidth = 350;
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.Children.Add(header);
            grid.Children.Add(description);

            var toolTip = new StiToolTip();
            toolTip.Content = grid;
            this.buttonInfoConnectionString.ToolTip = toolTip;
        }

        /// <summary>
        /// Loads the icons for the Build, Clean, Test and info buttons.
        /// </summary>
        private void DoScaling()
        {
            this.buttonBuild.Content = StiControlsWpfImages.Actions.Build().ToImage();
            this.buttonClean.Content = StiControlsWpfImages.Editor.ClearContent().ToImage();
            this.buttonTest.Content = StiControlsWpfImages.Actions.Check().ToImage();
            this.buttonInfoConnectionString.Content = StiControlsWpfImages.SystemParts.Information().ToImage();
        }

        /// <summary>
        /// Does nothing for non-OData databases; otherwise shows "[NotAssigned]" when there are no
        /// headers, or the generic "(Headers)" caption when there are some, without listing them.
        /// </summary>
        private void UpdateStateHeadersText()
        {
            var odataDatabase = this.database as StiODataDatabase;
            if (odataDatabase == null) { return; }

            if (odataDatabase.Headers.Count == 0)
            {
                this.textBoxHeaders.Text = string.Format("[{0}]", StiLocalization.Get("Report", "NotAssigned"));
            }
            else
            {
                this.textBoxHeaders.Text = string.Format("({0})", StiLocalization.Get("PropertyMain", "Headers"));
            }
        }

        /// <summary>
        /// Task.Run keeps a slow or hanging connection attempt off the UI thread; the task's result
        /// is the adapter's message text.
        /// </summary>
        private Task<string> TestConnectionAsync(string connectionString)
        {
            return Task.Run(() => this.TestConnectionAsyncPrivate(connectionString));
        }

        private string TestConnectionAsyncPrivate(string connectionString)
        {
            // Runs on the worker thread and reads the database field, so it tests with the
            // database's current adapter.
            var database = this.database;
            var adapter = database.GetDataAdapter();

            return adapter.TestConnection(connectionString);
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes so the name box gets focus only on the first load.
            this.Loaded -= This_Loaded;
            this.textBoxName.Focus();
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape closes the dialog without setting DialogResult, the same as Cancel.
            if (e.Key == Key.Escape)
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
            // A name made only of spaces counts as empty; the error is shown and focus returns to
            // the name box.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // The comparison is exact and untrimmed. For example, with originalName "Conn1" and
            // the text "Conn1", the check is skipped even though that name exists in the report.
            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(report, this.textBoxName.Text))
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "NameExists"), this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            this.error.Visibility = Visibility.Collapsed;

            if (this.designerControl != null && this.designerControl.Report != null)
            {
                // Flags the designer's report as changed so that saving the edit is noticed.
                this.designerControl.Report.IsModified = true;
            }

            // Setting DialogResult to true closes the modal dialog with a positive result.
            this.DialogResult = true;
        }

        private async void ButtonTest_Click(object sender, RoutedEventArgs e)
        {
            // Ignores clicks while a test is still running.
            if (this.lockTestConnection) return;
            this.lockTestConnection = true;

            string message = await TestConnectionAsync(textBoxConnectionString.Text);

            // Success is recognised only when the returned message equals the localized success
            // text; any other message is shown with the error icon.
            bool isSuccessfull = message == StiLocalization.Get("DesignerFx", "ConnectionSuccessfull");

            // The window may have been closed while the test was awaited.
            if (!this.isClosed)
            {
                StiMessageBox.Show(this, message,
                     StiLocalization.Get("DesignerFx", "TestConnection"),
                     MessageBoxButton.OK,
                     isSuccessfull ? MessageBoxImage.Information : MessageBoxImage.Error);
            }

            this.lockTestConnection = false;
        }

        private void ButtonBuild_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current text to the database's builder and writes back whatever string it
            // returns; the Build button is visible only when the database reports it can edit
            // connection strings.
            this.textBoxConnectionString.Text = this.database.EditConnectionString(this.textBoxConnectionString.Text);
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        private void ButtonClean_Click(object sender, RoutedEventArgs e)
        {
            this.textBoxConnectionString.Text = string.Empty;
        }

        private void ButtonInfoConnectionString_Click(object sender, RoutedEventArgs e)
        {
            // Replaces any existing text with the connector's sample string, then focuses the box
            // for editing.
            this.textBoxConnectionString.Text = this.database.CreateSqlConnector(null).GetSampleConnectionString();
            this.textBoxConnectionString.Focus();
        }

        private void ButtonHeaders_Click(object sender, RoutedEventArgs e)
        {
            // Handles OData databases only; the cast gives null for any other database type.
            var odataDatabase = this.database as StiODataDatabase;

            var editor = new StiHeadersEditWindow(odataDatabase.Headers);
            editor.Owner = this;

            // Headers are written back and the caption is refreshed only when the editor closes
            // with a true result.
            if (editor.ShowDialog() == true)
            {
                odataDatabase.Headers = editor.GetHeaders();
                this.UpdateStateHeadersText();
            }
        }
        #endregion

        /// <summary>
        /// The caller passes the connection's current name as originalName, which is used later for
        /// the duplicate-name check.
        /// </summary>
        public StiSqlDatabaseEditWindow(StiDesignerControl designerControl, StiSqlDatabase database, string originalName)
        {
            InitializeComponent();
            
            // In the visual designer the constructor stops after building the XAML, so the
            // designer control and database are not touched.
            if (DesignerProperties.GetIsInDesignMode(this)) { return; }
            
            base.Icon = StiDesignerIconHelper.Get();
            base.HelpUrl = StiHelpProvider.Designer.DictionaryConnection;
            this.designerControl = designerControl;
            // The report field is still null here, so it takes the designer control's report,
            // which the duplicate-name check searches.
            this.report = this.report ?? designerControl.Report;
            this.originalName = originalName;
            this.database = database;

            // Offers versions "3" and "4", with "3" selected by default.
            this.comboBoxNumberVersion.ItemsSource = new[] { "3", "4" };
            this.comboBoxNumberVersion.SelectedIndex = 0;

            // OData databases hide the credentials prompt and show the version and headers
            // controls; all other databases hide the version and headers controls.
            if (database is StiODataDatabase)
            {
                this.checkBoxPromptUserNameAndPassword.Visibility = Visibility.Collapsed;
                this.labelVersion.Visibility = Visibility.Visible;
                this.labelHeaders.Visibility = Visibility.Visible;
                this.textBoxHeaders.Visibility = Visibility.Visible;
                this.comboBoxNumberVersion.Visibility = Visibility.Visible;
                this.UpdateStateHeadersText();
            }
            else
            {
                this.labelVersion.Visibility = Visibility.Collapsed;
                this.comboBoxNumberVersion.Visibility = Visibility.Collapsed;
                this.labelHeaders.Visibility = Visibility.Collapsed;
                this.textBoxHeaders.Visibility = Visibility.Collapsed;
            }

            this.buttonBuild.Visibility = database.CanEditConnectionString ? Visibility.Visible : Visibility.Collapsed;

            // A second OData check also shows the V3 checkbox.
            if (database is StiODataDatabase)
            {
                this.checkBoxPromptUserNameAndPassword.Visibility = Visibility.Collapsed;
                this.checkBoxODataV3.Visibility = Visibility.Visible;
            }

            // Images are set first; Localize comes last because it builds the sample connection
            // string from the database assigned above.
            this.DoScaling();
            this.Localize();        
        }
    }
}
