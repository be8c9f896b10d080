/*
 * Shows a dialog that asks for a password to open a file, displays the file name, and returns the
 * typed text as the window's close result. The constructor loads the XAML and binds the named
 * controls. It then applies localized text, theme colors and the warning image, and hooks Opened
 * so focus moves to the password box. OK closes with the password, or shows an inline error if the
 * box is empty. Cancel and Escape close without a result value.
 */
#region Using

using System;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Platform;
using Avalonia.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using Stimulsoft.Report.Viewer.Avalonia.Theme;

#endregion Using

namespace Stimulsoft.Report.Viewer.Avalonia
{
    public class StiLoadPasswordWindow : Window {

        #region Controls

        internal TextBlock labelHeader;
        internal TextBlock labelFileName;
        internal TextBox textBoxPassword;
        internal Grid errorProvider;
        internal Image imageError;
        internal TextBlock labelError;
        internal Button buttonOk;
        internal Button buttonCancel;

        #endregion Controls

        /// <summary>
        /// An empty file name leaves the file name label blank.
        /// </summary>
        public StiLoadPasswordWindow() : this("") { }

        public StiLoadPasswordWindow(string fileName) {
            InitializeComponent();
            this.Icon = StiWindowIconHelper.Get();

            this.labelFileName.Text = fileName;

            Localize();
            DoTheming();
            DoScaling();

            this.Opened += This_Opened;
        }

        /// <summary>
        /// Each named element must exist in the XAML, because the setup methods that follow use
        /// these fields without null checks.
        /// </summary>
        private void InitializeComponent() {
            AvaloniaXamlLoader.Load(this);

            this.labelHeader = this.FindNameScope()?.Find<TextBlock>("labelHeader");
            this.labelFileName = this.FindNameScope()?.Find<TextBlock>("labelFileName");
            this.textBoxPassword = this.FindNameScope()?.Find<TextBox>("textBoxPassword");
            this.errorProvider = this.FindNameScope()?.Find<Grid>("errorProvider");
            this.imageError = this.FindNameScope()?.Find<Image>("imageError");
            this.labelError = this.FindNameScope()?.Find<TextBlock>("labelError");
            this.buttonOk = this.FindNameScope()?.Find<Button>("buttonOk");
            this.buttonCancel = this.FindNameScope()?.Find<Button>("buttonCancel");
        }
        
        private void Localize() {
            this.Title = StiLocalization.Get("Password", "StiLoadPasswordForm");
            // Any colon in the localized label text is removed before it is shown as the header.
            this.labelHeader.Text = StiLocalization.Get("Password", "lbPasswordLoad").Replace(":", "");

            // Ampersand access-key markers become underscores, the prefix Avalonia uses, so "&Ok"
            // shows as "Ok" with O as its access key.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void DoTheming() {
            this.labelHeader.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelFileName.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        private void DoScaling() {
            StiScaleImagesHelper.InitImage(Images.StiReportViewerImages.Actions.WarningWhite(), this.imageError, StiScaleImageMode.Downsampling, false);
        }

        private void This_Opened(object sender, EventArgs e) {
            // Unsubscribing on the first call means focus moves to the password box only when the
            // window first opens.
            this.Opened -= This_Opened;

            this.textBoxPassword.Focus();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;

            // Null or empty text keeps the window open and shows the error panel. Otherwise the
            // panel is hidden and the text becomes the dialog result.
            if (string.IsNullOrEmpty(this.textBoxPassword.Text)) {
                this.labelError.Text = StiLocalization.Get("Password", "PasswordNotEntered");

                this.textBoxPassword.Focus();
                this.errorProvider.IsVisible = true;
            }
            else {
                this.errorProvider.IsVisible = false;
                this.Close(this.textBoxPassword.Text);
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// Only Escape is marked handled, so other keys reach the password box unaffected.
        /// </summary>
        private void InputElement_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Escape) {
                e.Handled = true;
                this.Close();
            }
        }
    }
}
