/*
 * Shows a password prompt and hands the typed text back to the caller as the window's close
 * result. The constructor loads the XAML, binds the named controls, then localizes, themes and
 * scales them, and focuses the password box when the window first opens. OK returns the text only
 * when it is non-empty; otherwise it shows the error panel and keeps the window open. Cancel and
 * Escape close without passing a value.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia
{
    public partial class StiSavePasswordWindow : Window
    {
        public StiSavePasswordWindow()
        {
            this.InitializeComponent();
            this.Icon = StiWindowIconHelper.Get();

            // These three calls use the fields bound in InitializeComponent, so they must run
            // after it.
            this.Localize();
            this.DoTheming();
            this.DoScaling();

            this.Opened += This_Opened;
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.labelPassword = nameScope.Find<TextBlock>("labelPassword");
                this.textBoxPassword = nameScope.Find<TextBox>("textBoxPassword");
                this.errorProvider = nameScope.Find<Grid>("errorProvider");
                this.imageError = nameScope.Find<Image>("imageError");
                this.labelError = nameScope.Find<TextBlock>("labelError");
                this.buttonOk = nameScope.Find<Button>("buttonOk");
                this.buttonCancel = nameScope.Find<Button>("buttonCancel");
            }
        }

        private void This_Opened(object sender, EventArgs e)
        {
            // Detaching here means the password box is focused only on the first Opened event.
            this.Opened -= This_Opened;
            this.textBoxPassword.Focus();
        }

        #region Handlers
        private void InputElement_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        { 
            e.Handled = true;

            // Null or empty text is rejected, but a password made only of spaces passes.
            if (string.IsNullOrEmpty(this.textBoxPassword.Text))
            {
                this.labelError.Text = StiLocalization.Get("Password", "PasswordNotEntered");

                this.textBoxPassword.Focus();
                this.errorProvider.IsVisible = true;
                return;
            }

            this.errorProvider.IsVisible = false;
            // A caller awaiting ShowDialog receives this string; Cancel and Escape close with no
            // value instead.
            this.Close(this.textBoxPassword.Text);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        #endregion Handlers

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Password", "StiSavePasswordForm");
            // The colon is stripped from the shared label text, so "Password:" would display as
            // "Password".
            this.labelPassword.Text = StiLocalization.Get("Cloud", "labelPassword").Replace(":", "");

            // "&" becomes "_" so the access-key marker takes the underscore form used by Avalonia.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void DoTheming()
        {
            this.labelPassword.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        private void DoScaling()
        {
            var warningWhite = StiReportViewerImages.Actions.WarningWhite();

            // Puts the warning icon into the error panel's image.
            StiScaleImagesHelper.InitImage(warningWhite, this.imageError);
        }
        #endregion Methods
    }
}
