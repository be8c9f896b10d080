/*
 * A dialog for editing an SQL database connection's name, alias and connection string inside the
 * WPF report designer. The constructor stores the designer and database and adjusts which controls
 * are visible. It then loads button images and localized texts, and the texts include a sample
 * connection string taken from the database's connector. Button handlers build, clear, fill in or
 * test the connection string, and OK validates the name. The window never writes its text back
 * into the database object, so the entered values stay in the text boxes exposed by the public
 * properties.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign.Helpers;
using Stimulsoft.Report.WCFService;
using DesignerProperties = System.ComponentModel.DesignerProperties;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Help;
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiSqlDatabaseEditWindow.xaml
    /// </summary>
    public partial class StiSqlDatabaseEditWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow, IStiTestConnecting
    {
        /// <summary>
        /// Used only on the WCF test path, where it is handed to InvokeWCFTestConnection.
        /// </summary>
        private StiWpfDesignerControl designer;
        /// <summary>
        /// Supplies the sample connection string, the data adapter for local tests and the
        /// connection string editor; it is assigned only in the constructor.
        /// </summary>
        private StiSqlDatabase database;

        public Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox TbName => this.tbName;

        public Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox TbAlias => this.tbAlias;

        public Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox TbConnectionString => this.tbConnectionString;

        public StiSqlDatabaseEditWindow(StiWpfDesignerControl designer, StiSqlDatabase database)
        {
            InitializeComponent();

            // Returning here leaves database null, so Localize, which calls
            // database.CreateSqlConnector, must not run in design mode.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = StiHelpProvider.Designer.DictionaryConnection;
            this.Name = StiWindowHelper.GetName(this);

            this.designer = designer;
            this.database = database;
            this.tbName.Focus();

            if (database is StiODataDatabase)
                this.checkBoxPromptUserNameAndPassword.Visibility = Visibility.Collapsed;

            this.buttonBuild.Visibility = database.CanEditConnectionString ? Visibility.Visible : Visibility.Collapsed;

            DoScaling();
            // Localize must come after database is assigned because it builds the sample
            // connection string tooltip from it.
            Localize();
        }

        /// <summary>
        /// The data must start with a nullable string. A null or empty string means success and
        /// shows nothing, and any other text is shown as the error. A null array makes MemoryStream
        /// throw.
        /// </summary>
        public void ApplyResultAfterTestConnection(byte[] data)
        {
            string errorString = null;

            using (var stream = new System.IO.MemoryStream(data))
            {
                using (var reader = new StiBinaryReader(stream))
                {
                    errorString = reader.ReadNullableString();
                }
            }

            if (!string.IsNullOrEmpty(errorString))
            {
                MessageBox.Show(this, errorString);
            }
        }

        public void Localize()
        {
            this.labelName.Text =  StiLocalization.Get("Report", "LabelName");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            this.lbConnectionString.Text = StiLocalization.Get("FormDatabaseEdit", "ConnectionString");

            this.checkBoxPromptUserNameAndPassword.Content = StiLocalization.Get("FormDatabaseEdit", "PromptUserNameAndPassword");

            // Strips an ellipsis from the label, so "Build..." becomes "Build".
            this.buttonBuild.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Build").Replace("...", String.Empty), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.buttonClean.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Gui", "monthcalendar_clearbutton"), System.Windows.Controls.Primitives.PlacementMode.Bottom);

            var sampleHeader = new TextBlock { FontWeight = FontWeights.SemiBold, Text = StiLocalization.Get("FormDatabaseEdit", "InsertSampleConnectionString"), Margin = new Thickness(0, 0, 0, 6) };
            // The sample is read once, when the window is localized. The header sits in grid row 0
            // and this text in row 1.
            var sampleText = new TextBlock { TextWrapping = TextWrapping.WrapWithOverflow, Text = database.CreateSqlConnector(null).GetSampleConnectionString() };
            sampleText.SetValue(Grid.RowProperty, 1);

            var grid = new Grid { Margin = new Thickness(6), MinWidth = 350 };
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.Children.Add(sampleHeader);
            grid.Children.Add(sampleText);

            this.buttonInfoConnectionString.ToolTip = new Stimulsoft.Controls.Wpf.ControlsV3.StiToolTip { Content = grid };

            // Turns an ampersand mnemonic into a WPF access key marker, so "&Ok" becomes "_Ok".
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void DoScaling()
        {
            this.buttonBuild.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.Build().ToImage();
            this.buttonClean.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.ClearContent().ToImage();
            this.buttonTest.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.Check().ToImage();
            this.buttonInfoConnectionString.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.SystemParts.Information().ToImage();
        }

        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            // Trimming rejects whitespace-only names, so "   " counts as empty. DialogResult is
            // left unset, so the window stays open with the error shown.
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
                this.error.Visibility = Visibility.Visible;
                this.tbName.Focus();
                return;
            }

            // Setting DialogResult to true closes a window opened with ShowDialog.
            this.DialogResult = true;
        }

        private void buttonTestClick(object sender, RoutedEventArgs e)
        {
            // The WCF path sends settings built from the database and the current text and shows
            // no result itself. It passes this window, which implements IStiTestConnecting. The
            // local path tests the text in the box, not the database's stored string.
            if (StiOptions.WCFService.WCFTestConnectionEventIsUsed)
            {
                var testSettings = StiParseResultsHelper.ToServer.GetTestConnectionSettings(this.database, this.tbConnectionString.Text);
                StiOptions.WCFService.InvokeWCFTestConnection(this, this.designer, testSettings);
            }
            else
            {
                var result = this.database.GetDataAdapter().TestConnection(this.tbConnectionString.Text);
                StiMessageBox.Show(this, result, MessageBoxImage.Information);
            }

        }

        private void buttonBuildClick(object sender, RoutedEventArgs e)
        {
            // The editor's return value replaces the box text.
            this.tbConnectionString.Text = this.database.EditConnectionString(this.tbConnectionString.Text);
        }

        /// <summary>
        /// Each time the name box loses focus, the alias is overwritten with the name, which
        /// discards any alias typed by hand.
        /// </summary>
        private void WindowLostFocus(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource == this.tbName)
            {
                this.tbAlias.Text = this.tbName.Text;
            }
        }

        private void ButtonCleanClick(object sender, RoutedEventArgs e)
        {
            this.tbConnectionString.Text = string.Empty;
        }

        private void ButtonInfoConnectionStringClick(object sender, RoutedEventArgs e)
        {
            // Unlike the info tooltip, which only displays the sample, clicking the info button
            // replaces whatever is typed with the sample string.
            this.tbConnectionString.Text = this.database.CreateSqlConnector(null).GetSampleConnectionString();
            this.tbConnectionString.Focus();
        }
    }
}
