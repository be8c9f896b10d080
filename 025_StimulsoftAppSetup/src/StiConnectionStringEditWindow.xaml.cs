/*
 * A dialog for entering a connection string for one database type, with localized buttons and a
 * type-specific sample shown in a tooltip and inserted on demand. For MsSql only, it also offers a
 * background connection test. The type is stored before Localize runs, because Localize picks the
 * tooltip from it. The caller reads ConnectionString once the OK button has set DialogResult to
 * true. The connection test runs on a thread-pool task, and the await brings the result back to
 * the UI thread to restore the controls and show a message box.
 */
using Stimulsoft.App.Setup.Controls;
using Stimulsoft.App.Setup.Images;
using Stimulsoft.App.Setup.Server;
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace Stimulsoft.App.Setup
{
    public partial class StiConnectionStringEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Fixed in the constructor; it drives the tooltip, the sample text and the test panel's
        /// visibility. A type missing from the switches gets no tooltip and no sample.
        /// </summary>
        PriviVelType databaseType;
        #endregion

        #region Properties
        /// <summary>
        /// Reads and writes the text box directly, so a value set before the dialog is shown
        /// appears as its initial text.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return this.textBoxConnectionString.Text;
            }
            set
            {
                this.textBoxConnectionString.Text = value;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            // German is checked before Russian, and every other culture falls back to English.
            if (Locale.IsDe)
            {
                this.buttonOk.Content = "OK";
                this.buttonCancel.Content = "Abbrechen";
            }
            else if (Locale.IsRu)
            {
                this.buttonOk.Content = "ОК";
                this.buttonCancel.Content = "Отмена";
            }
            else
            {
                this.buttonOk.Content = "OK";
                this.buttonCancel.Content = "Cancel";
            }

            switch (this.databaseType)
            {
                case PriviVelType.SqlCe:
                    this.buttonInfoConnectionString.ToolTip = "Data Source=c:\\MyData.sdf; Persist Security Info=False;";
                    break;

                case PriviVelType.MsSql:
                    this.buttonInfoConnectionString.ToolTip = "Integrated Security=False; Data Source=myServerAddress;\r\nInitial Catalog=myDataBase; User ID=myUsername; Password=myPassword;";
                    break;

                case PriviVelType.MySql:
                    this.buttonInfoConnectionString.ToolTip = "Server=myServerAddress; Database=myDataBase;\r\nUserId=myUsername; Pwd=myPassword;";
                    break;

                case PriviVelType.PostgreSql:
                    this.buttonInfoConnectionString.ToolTip = "Server=myServerAddress; Port=5432; Database=myDataBase;\r\nUser Id=myUsername; Password=myPassword;";
                    break;
            }
        }

        private void DoScaling()
        {
            // Puts the icons from StiSetupImages into the clean, test and info buttons.
            this.buttonClean.Content = StiSetupImages.ToImage(StiSetupImages.Actions.ClearContent());
            this.buttonTest.Content = StiSetupImages.ToImage(StiSetupImages.Actions.Check());
            this.buttonInfoConnectionString.Content = StiSetupImages.ToImage(StiSetupImages.Actions.Information());
        }

        /// <summary>
        /// Picks the success message by the same culture order as Localize.
        /// </summary>
        private string ConnectionSuccessfull()
        {
            if (Locale.IsDe)
            {
                return "Verbindung war erfolgreich";
            }
            else if (Locale.IsRu)
            {
                return "Соединение успешно установлено";
            }
            else
            {
                return "Connection was successful";
            }
        }


        private Task<string> TestConnectionAsync(string connectionString) 
        {
            // Task.Run moves the blocking Open call off the UI thread, so the window stays
            // responsive during the test.
            return Task.Run(() => this.TestConnectionTask(connectionString));
        }

        /// <summary>
        /// Returns null on success and the exception message on failure, so the caller never gets
        /// an exception. A string that SqlClient cannot parse also ends up here as a message.
        /// </summary>
        private string TestConnectionTask(string connectionString)
        {
            try
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    // Opening the connection is the test itself. Closing it right away frees it,
                    // and the using block disposes it even when Open throws.
                    connection.Open();
                    connection.Close();
                }

                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public StiConnectionStringEditWindow(PriviVelType databaseType)
        {
            InitializeComponent();

            // Must be set before Localize below, which reads it.
            this.databaseType = databaseType;
            // The test panel is shown only for MsSql, the type the SqlClient test can open.
            this.panelTest.Visibility = databaseType == PriviVelType.MsSql ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            DoScaling();
            Localize();
        }
        #endregion

        #region Events
        private void ButtonOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it and returns true
            // to the caller.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false, so the entered
            // text should be ignored.
            this.Close();
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unsubscribes so that the focus timer starts only on the first load.
            this.Loaded -= This_Loaded;

            //A bit strange behavior of the focus on the dialog window.
            //As if the method Focus() doesn't work before the window initialization.
            //But when the loading event is called, everything is going well already.
            var timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromMilliseconds(50) };
            // The 50 ms delay lets the window finish showing before focus is requested.
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            ((System.Windows.Threading.DispatcherTimer)sender).Stop();

            // The timer is stopped above before focusing, so this runs once.
            this.textBoxConnectionString.Focus();
        }

        private void ButtonClean_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.textBoxConnectionString.Text = "";
        }

        private async void ButtonTest_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The button stays disabled until the test ends, so a second test cannot start while
            // one is running.
            this.buttonTest.IsEnabled = false;
            this.progressTest.Visibility = System.Windows.Visibility.Visible;
            this.progressTest.IsActive = true;

            // The await resumes on the UI thread, so the control updates below run there.
            string error = await this.TestConnectionAsync(this.textBoxConnectionString.Text);

            this.progressTest.IsActive = false;
            this.progressTest.Visibility = System.Windows.Visibility.Collapsed;
            this.buttonTest.IsEnabled = true;

            // A blank message also counts as success; only a non-blank exception message is shown
            // as an error.
            if (string.IsNullOrWhiteSpace(error))
                System.Windows.MessageBox.Show(this, ConnectionSuccessfull(), "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            else
                System.Windows.MessageBox.Show(this, error, "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        }

        private void ButtonInfoConnectionString_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Replaces whatever was typed with the sample for the type, the same text as the
            // tooltip.
            switch (this.databaseType)
            {
                case PriviVelType.SqlCe:
                    this.textBoxConnectionString.Text = "Data Source=c:\\MyData.sdf; Persist Security Info=False;";
                    break;

                case PriviVelType.MsSql:
                    this.textBoxConnectionString.Text = "Integrated Security=False; Data Source=myServerAddress;\r\nInitial Catalog=myDataBase; User ID=myUsername; Password=myPassword;";
                    break;

                case PriviVelType.MySql:
                    this.textBoxConnectionString.Text = "Server=myServerAddress; Database=myDataBase;\r\nUserId=myUsername; Pwd=myPassword;";
                    break;

                case PriviVelType.PostgreSql:
                    this.textBoxConnectionString.Text = "Server=myServerAddress; Port=5432; Database=myDataBase;\r\nUser Id=myUsername; Password=myPassword;";
                    break;
            }
        }
    }
}
