/*
 * Shows the server's SMTP settings in a form, writes them back into StiServerConfig.Smtp and
 * persists them, and can send a test message. The constructor fills the fields from the shared
 * StiServerConfig.Smtp object through Build. The save handler copies the fields back and calls
 * StiServerConfigFromFileLoader.Save. The test handler reuses the save handler first, so the
 * message is sent with the values currently on screen. ServerControl must be assigned before a
 * test is run, because every message box is owned by its ManagerWindow.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Controller.Controls
{
    public partial class StiSmtpControl
    {
        #region Properties
        public StiServerControl ServerControl { get; set; }
        #endregion

        #region Methods
        private void Build()
        {
            this.textBoxHostName.Text = StiServerConfig.Smtp.Host;
            this.textBoxPort.Text = StiServerConfig.Smtp.Port.ToString();
            this.textBoxUser.Text = StiServerConfig.Smtp.UserName;
            this.textBoxPassword.Password = StiServerConfig.Smtp.Password;
            this.textBoxSenderEmail.Text = StiServerConfig.Smtp.SenderEmail;
            this.checkBoxUseSSL.IsChecked = StiServerConfig.Smtp.EnableSsl;
        }

        public void SetHostNameFocus()
        {
            // Focus is set after a 50 ms delay rather than at once; the tick handler stops the
            // timer on its first tick, so focus is moved only once.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(50) };
            timer.Tick += (sender, e) =>
            {
                ((DispatcherTimer)sender).Stop();
                this.textBoxHostName.Focus();
            };

            timer.Start();
        }

        private void OnSaveSmtpClick(object sender, RoutedEventArgs e)
        {
            int port;
            // If the text is not a valid integer, TryParse sets port to 0 and the 0 is still
            // stored; for example "abc" saves Port = 0.
            int.TryParse(this.textBoxPort.Text, out port);

            StiServerConfig.Smtp.Port = port;
            StiServerConfig.Smtp.Host = this.textBoxHostName.Text;
            StiServerConfig.Smtp.UserName = this.textBoxUser.Text;
            StiServerConfig.Smtp.Password = this.textBoxPassword.Password;
            StiServerConfig.Smtp.SenderEmail = this.textBoxSenderEmail.Text;
            // An unchecked or indeterminate (null) check box both save as false.
            StiServerConfig.Smtp.EnableSsl = this.checkBoxUseSSL.IsChecked.GetValueOrDefault();

            StiServerConfigFromFileLoader.Save();
        }

        private void OnTestClick(object sender, RoutedEventArgs e)
        {
            this.buttonTest.IsEnabled = false;

            // The settings are saved before the sender address is checked, so even an empty or
            // invalid address is written to the config file.
            OnSaveSmtpClick(null, null);

            try
            {
                if (string.IsNullOrWhiteSpace(this.textBoxSenderEmail.Text))
                {
                    StiMessageBox.Show(this.ServerControl.ManagerWindow, "Please specify the Sender Email field!", "Stimulsoft Server", MessageBoxImage.Information);
                    // This return still runs the finally block, so the Test button is enabled
                    // again.
                    return;
                }
                if (!StiEmailValidator.IsValid(this.textBoxSenderEmail.Text))
                {
                    StiMessageBox.Show(this.ServerControl.ManagerWindow, "Please specify correct Email in the Sender Email field!", "Stimulsoft Server", MessageBoxImage.Information);
                    return;
                }

                // The test message is sent to the sender address itself, so a success means mail
                // from this server reached that mailbox.
                var email = new Objects.StiEmail
                {
                    From = StiEmailSender.GetSystem(),
                    To = new string[] { this.textBoxSenderEmail.Text },
                    Subject = "Test Connection"
                };

                StiEmailWorker.SendEmail(email);
                StiMessageBox.Show(
                    this.ServerControl.ManagerWindow,
                    "Verification was successful! The message is sent to the specified email address.",
                    "Stimulsoft Server",
                    MessageBoxImage.Information);
            }
            catch (Exception)
            {
                StiMessageBox.Show(this.ServerControl.ManagerWindow, "An error occurred while sending the message.",
                    "Stimulsoft Server", MessageBoxImage.Error);
            }
            finally
            {
                this.buttonTest.IsEnabled = true;
            }
        }
        #endregion

        #region Constructors
        public StiSmtpControl()
        {
            InitializeComponent();
            // In the designer, Build is skipped so that the form does not read StiServerConfig.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            Build();
        }
        #endregion

    }
}
