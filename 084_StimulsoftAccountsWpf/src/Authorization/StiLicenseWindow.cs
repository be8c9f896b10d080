/*
 * Shows the standard license text, fetched from the server as RTF, in a window with an OK button.
 * The text loads asynchronously on Loaded while a progress indicator runs; if loading fails, the
 * exception message replaces the rich text box. StiWindowHelper restores the window state at
 * construction and saves it on close. Escape or OK closes the window.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Server.Objects;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Accounts.Wpf.Authorization
{
    public partial class StiLicenseWindow : StiWindow
    {
        #region Methods
        private void Localize()
        {
            // The ampersand in the localized text is replaced with an underscore, the character
            // WPF uses to mark access keys.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
        }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.progressControl.IsActive = true;

            try
            {
                // The RTF bytes are loaded into the rich text box's current selection, and the
                // stream is disposed as soon as the load finishes.
                var data = await StiUserInfo.Connection.System.Software.GetLicenseAsync(StiLicenseFormat.Rtf, StiLicenseType.Standard);
                using (var ms = new MemoryStream(data))
                {
                    richTextBox.Selection.Load(ms, System.Windows.DataFormats.Rtf);
                }
            }
            catch (Exception ex)
            {
                this.textMessage.Text = ex.Message;
                this.textMessage.Visibility = Visibility.Visible;
                this.richTextBox.Visibility = Visibility.Collapsed;
            }

            // Reached after both success and failure, because the catch takes any exception.
            this.progressControl.IsActive = false;
        }

        /// <summary>
        /// Событие закрытия окна.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this);
        }

        /// <summary>
        /// Событие нажатия кнопки ОК.
        /// </summary>
        private void This_OkClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void RichTextBox_HyperlinkMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Hyperlink link = (Hyperlink)sender;
            var uri = link.NavigateUri;
            // Only absolute http, https or mailto links are passed to Process.Start; a missing
            // URI, a relative link or any other scheme is ignored.
            if (uri == null || !uri.IsAbsoluteUri)
                return;

            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeMailto)
                return;

            Process.Start(uri.ToString());
        }
        #endregion

        public StiLicenseWindow()
        {
            InitializeComponent();
            Localize();
            StiWindowHelper.LoadStateWindow(this);
        }
    }
}
