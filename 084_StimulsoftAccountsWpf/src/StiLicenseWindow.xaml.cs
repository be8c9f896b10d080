/*
 * Shows the designer license as RTF fetched through the server connection in StiUserInfo. The
 * constructor builds the window, localizes the OK button and restores saved window state. The
 * Loaded handler downloads and renders the text while a progress indicator runs, and shows the
 * error message in its place on failure. The Closed handler saves window state.
 */
#region Using directives
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Server.Objects;
using Stimulsoft.Controls.Wpf.Helpers;
#endregion

namespace Stimulsoft.Accounts.Wpf
{
    public partial class StiLicenseWindow
    {
        #region Methods

        private void Localize()
        {
            // Replace turns the "&" access-key marker into WPF's underscore form.
            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }

        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.progressControl.IsActive = true;

            try
            {
                var bytes = await StiUserInfo.Connection.System.Software.GetLicenseAsync(StiLicenseFormat.Rtf, StiLicenseType.Designer);

                using (var stream = new MemoryStream(bytes))
                {
                    // Loading into the selection inserts the RTF at the caret of the empty box.
                    this.richTextBox.Selection.Load(stream, DataFormats.Rtf);
                }
            }
            catch (Exception ex)
            {
                this.textMessage.Text = ex.Message;
                this.textMessage.Visibility = Visibility.Visible;
                // Hidden keeps the box's layout space while the message shows.
                this.richTextBox.Visibility = Visibility.Hidden;
            }

            // Runs after both success and failure, because the catch handles every exception.
            this.progressControl.IsActive = false;
        }

        private void This_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this);
        }

        private void This_OkClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
        #region Handlers
        
        private void RichTextBox_HyperlinkMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var url = ((Hyperlink) sender).NavigateUri.ToString();
            // Opens the link's URI with the system's default handler.
            Process.Start(url);
        }
        #endregion
        #region Constructors

        public StiLicenseWindow()
        {
            this.InitializeComponent();
            this.Localize();
            StiWindowHelper.LoadStateWindow(this);
        }
        #endregion
    }
}
