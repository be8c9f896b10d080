/*
 * Dialog that creates a new apps database from a name and description typed by the user. OK does
 * nothing while the name is empty or no connector is available. Otherwise it disables itself,
 * shows a progress indicator and awaits the connector's create call. A string result is shown as
 * an error and OK is re-enabled. Any other result is stored in ResultDatabase, and the dialog
 * closes with a true result.
 */
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wizards;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Dictionary;

namespace ObtaFen.Dictionary.Database
{
	public partial class StiBlankAppsDatabaseWindow
	{
        #region Properties
        public StiAppsDatabase ResultDatabase { get; private set; }
        #endregion

        public StiBlankAppsDatabaseWindow()
		{
            InitializeComponent();

            this.Icon = StiDesignerIconHelper.Get();
            this.ShowIcon = true;

            Localize();
        }

        #region Methods
        private void Localize()
        {
            this.Title = "Create App Database";
        }
        #endregion

        /// <summary>
        /// Set by the Closed handler, so a create call that finishes after the user closed the
        /// window does not set DialogResult on a closed window, which WPF does not allow.
        /// </summary>
        bool isClosed = false;

        private void This_Closed(object sender, System.EventArgs e)
        {
            this.isClosed = true;
        }

        private async void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textBoxName.Text))
            {
                textBoxName.Focus();
                return;
            }

            var connector = StiAppDatabaseConnectorHelper.Connector;
            if (connector == null)
                return;

            this.buttonOk.IsEnabled = false;
            this.progress.Visibility = Visibility.Visible;
            this.progress.IsActive = true;

            var creatingResult = await connector.CreateDatabaseAsync(this.textBoxName.Text, this.textBoxDescription.Text);

            this.progress.Visibility = Visibility.Collapsed;
            this.progress.IsActive = false;

            if (creatingResult is string result)
            {
                this.buttonOk.IsEnabled = true;
                StiMessageBox.Show(this, result, "");
                return;
            }

            // With as, a result that is neither a string nor an apps database leaves
            // ResultDatabase null.
            this.ResultDatabase = creatingResult as StiAppsDatabase;

            if (this.isClosed)
                return;

            DialogResult = true;
        }
    }
}
