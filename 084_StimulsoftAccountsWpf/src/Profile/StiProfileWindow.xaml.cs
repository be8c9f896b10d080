/*
 * Profile dialog with two tabs, a profile editor and a theme picker, whose controls are created
 * only when their tab is first selected. OK applies the chosen theme and waits for the profile
 * control to save before closing, while Escape just closes. Window position and size are restored
 * on construction and saved on close.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#pragma warning disable CS4014

namespace Stimulsoft.Accounts.Wpf.Profile
{
    public partial class StiProfileWindow : StiWindow, IStiDialogWindow
    {
        #region Fields
        private StiProfileControl profileControl;
        private StiThemesControl themesControl;
        #endregion

        #region Methods
        public StiProfileWindow()
        {
            this.InitializeComponent();

            // In the designer, the theme check, localisation and stored window state are all
            // skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            if (!StiThemeInfo.AllowTheme)
                this.tabItemThemes.Visibility = Visibility.Collapsed;

            this.Localize();
            StiWindowHelper.LoadStateWindow(this);
        }

        /// <summary>
        /// Returns false without showing the window if the login check fails; otherwise shows it
        /// modally over the native owner.
        /// </summary>
        public bool? ShowDialog(IntPtr owner)
        {
            if (!StiAccountHelper.CheckIsLogin(owner))
                return false;

            StiWindowHelper.SetOwner(this, owner);
            return ShowDialog();
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("Cloud", "TextProfile");
            this.tabItemProfile.Header = StiLocalization.Get("Cloud", "TextProfile");
            this.tabItemThemes.Header = StiLocalization.Get("Wizards", "Themes");

            // Either control is null until its tab has been visited, so only the tabs already
            // built are relocalised.
            this.profileControl?.Localize();
            this.themesControl?.Localize();

            // WPF marks access keys with an underscore, so the ampersand in the localised strings
            // is converted.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// The window is disabled first so the OK button cannot be pressed again while the profile
        /// save is awaited. The theme is applied before the save, and the window closes only after
        /// the save succeeds; invalid input or a server error leaves it open with the message shown.
        /// </summary>
        private async void This_OKClick(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = false;

            this.themesControl?.ApplyTheme();
            if (this.profileControl != null && !await this.profileControl.ProcessOKAsync())
            {
                this.IsEnabled = true;
                return;
            }

            this.Close();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                // Closes without applying the theme or saving the profile.
                this.Close();
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this);
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event; marking it handled stops it bubbling further up
            // from here.
            e.Handled = true;

            if (this.tabItemProfile.IsSelected)
            {
                // Created once and reused. A tab never visited keeps a null control, which
                // Localize and the OK handler both allow for.
                if (this.profileControl == null)
                {
                    this.profileControl = new StiProfileControl(this);
                    this.tabItemProfile.Content = this.profileControl;
                }
                return;
            }
            else if (this.tabItemThemes.IsSelected)
            {
                if (this.themesControl == null)
                {
                    this.themesControl = new StiThemesControl();
                    this.tabItemThemes.Content = this.themesControl;
                }
                return;
            }
        }
        #endregion
    }
}
