/*
 * Shows the signed-in user's avatar or a login button, restores a saved login when the control
 * first loads, and opens the authorization dialog when there is nothing to restore. OnLoaded
 * builds the dropdown account menu and subscribes to StiUserInfo.UserInfoChanged.
 * OnUserInfoChanged then toggles the two buttons and redraws the avatar, using either the user's
 * picture cut to a circle or a coloured disc with initials. The theme handler is attached on every
 * Loaded and removed on Unloaded.
 */
using Stimulsoft.Accounts.Wpf.Account;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

#region Stimulsoft.Accounts.Wpf.Authorization

namespace Stimulsoft.Accounts.Wpf.Authorization
{
    [DesignTimeVisible(false)]
    public partial class StiLoginMenuControlV2 : UserControl, IStiLoginMenuControl
    {
        #region Fields

        /// <summary>
        /// Created in OnLoaded, so it is null until the control first loads; the constructor's call
        /// to Localize relies on the null check there.
        /// </summary>
        private StiAccountLoginMenuControl accountLoginMenuControl = null;

        #endregion

        #region Properties
        /// <summary>
        /// True only while the login button is shown and still carries the current localized
        /// "Login" caption, so the test follows whatever language is active.
        /// </summary>
        public bool IsFirstStart =>
            buttonLogin.Visibility == Visibility.Visible && buttonLogin.Content as string == StiLocalization.Get("Cloud", "Login");

        #endregion

        #region Events

        public event EventHandler? AccountClick;

        #endregion

        #region Methods

        /// <summary>
        /// Ручной вызов события AccountClick
        /// </summary>
        public void InvokeAccountClick()
        {
            // Raised with null sender and arguments, so handlers must not rely on either; the
            // dropdown popup is closed afterwards so the menu does not stay open.
            AccountClick?.Invoke(null, null);
            buttonUserLogo.ClosePopup();
        }

        public void Localize()
        {
            buttonLogin.Content = StiLocalization.Get("Cloud", "Login");

            if (accountLoginMenuControl != null)
            {
                accountLoginMenuControl.Localize();
            }
        }

        public void InitViewerMode()
        {
            // Fixes the height of all four elements at 32 so the control fits a compact viewer
            // toolbar.
            rootPanel.Height = 32;
            buttonUserLogo.Height = 32;
            panelButton.Height = 32;
            buttonLogin.Height = 32;
        }

        public void CheckThemeState()
        {
            _ = StiAccountData.IsDemoMode;
        }

        private void ActiveProgress(bool active)
        {
            // Swaps the avatar for the progress indicator and disables the whole control so no
            // click arrives while logout runs.
            gridLogo.Visibility = active ? Visibility.Collapsed : Visibility.Visible;
            progressControl.Visibility = active ? Visibility.Visible : Visibility.Collapsed;
            progressControl.IsActive = active;
            IsEnabled = !active;
        }

        private void RefreshEllipseInitialsBackground()
        {
            // With no user there is nothing to draw, and GetImageAccount dereferences its argument
            // without checking it.
            if (StiAccountSettings.CurrentAccount.User == null)
                return;

            logoImage.Source = GetImageAccount(StiAccountSettings.CurrentAccount.User);
        }

        public bool ShowAuthorizationWindow(bool checkClose = false)
        {
            var owner = StiWindowHelper.FindWindow(this);
            // CheckClose is passed through to the dialog; the dialog is modal and owned by the
            // window that hosts this control.
            var dialog = new StiAuthorizationWindow() { CheckClose = checkClose, Owner = owner };
            // Prefills the user name so a returning user only has to re-enter the password.
            if (StiAccountSettings.CurrentAccount.User != null)
                dialog.LoginControl.textBoxUserName.Text = StiAccountSettings.CurrentAccount.User.UserName;

            // Counts a null dialog result as success: only an explicit false returns false.
            return dialog.ShowDialog() != false;
        }

        public static System.Drawing.Image ResizeImage(System.Drawing.Image imgToResize, System.Drawing.Size size)
        {
            // The Bitmap(Image, Size) constructor rescales the source to the requested size.
            return new System.Drawing.Bitmap(imgToResize, size);
        }

        private static System.Drawing.Image CropCircle(System.Drawing.Image img)
        {
            // Same size and pixel format as the source, cleared to transparent so that only the
            // ellipse gets painted.
            var bmp = new System.Drawing.Bitmap(img.Width, img.Height, img.PixelFormat);
            using (var g = System.Drawing.Graphics.FromImage(bmp))
            using (GraphicsPath gp = new GraphicsPath())
            {
                g.Clear(System.Drawing.Color.Transparent);
                g.SmoothingMode = SmoothingMode.AntiAlias;

                TextureBrush tb = new TextureBrush(img);
                // The ellipse fills the image's whole bounds, so for a square image it is the
                // inscribed circle; the texture brush copies the source pixels inside it and the
                // corners stay transparent.
                gp.AddEllipse(0, 0, img.Width, img.Height);

                g.FillPath(tb, gp);
            }
            return bmp;
        }

        private ImageSource GetImageAccount(IStiAccountUser? user)
        {
            // Both callers check for a null user first; a stored picture takes priority over the
            // generated initials disc.
            if (user.Picture != null)
            {
                using (var ms = new MemoryStream(user.Picture))
                {
                    // Scaled by the UI scale factor, so the avatar keeps the same visual size on
                    // high-DPI screens.
                    var size = StiScaleUI.XXI(17d);
                    var maskColor = System.Drawing.Color.FromArgb(43, 86, 154);
                    using (var fromStream = System.Drawing.Image.FromStream(ms))
                    using (var newImage = ResizeImage(fromStream, new System.Drawing.Size(size, size)))
                    using (var maskImage = CropCircle(newImage))
                    using (var resultImage = new System.Drawing.Bitmap(maskImage, new System.Drawing.Size(size, size)))
                    {
                        // Pixels of exactly this colour become transparent in the final image.
                        resultImage.MakeTransparent(maskColor);
                        return StiWpfImageHelper.GetImageSource(resultImage);
                    }

                }
            }
            else
            {
                // Light gray is used when the user has no key; otherwise the key chooses a steady
                // per-user colour.
                var color = System.Drawing.Color.LightGray;
                if (!string.IsNullOrEmpty(user.UserKey))
                {
                    var key = user.UserKey;
                    var red = 0;
                    var green = 0;
                    var blue = 0;
                    // Sums character codes in steps of three over the first third of the key. For
                    // example, a nine-character key starting with "ABC" only runs at i = 0, giving
                    // red 65, green 66 and blue 67.
                    for (int i = 0; i < key.Length / 3; i = i + 3)
                    {
                        red += (byte)key[i];
                        green += (byte)key[i + 1];
                        blue += (byte)key[i + 2];
                    }

                    // Each channel is kept within 100–199, so the disc is never too dark or too
                    // bright for white text; the sums 65, 66 and 67 give 165, 166 and 167.
                    var colorR = red % 100 + 100;
                    var colorG = green % 100 + 100;
                    var colorB = blue % 100 + 100;

                    color = System.Drawing.Color.FromArgb(255, (byte)colorR, (byte)colorG, (byte)colorB);
                }

                using (var bitmap = new System.Drawing.Bitmap(StiScaleUI.XXI(17d), StiScaleUI.YYI(17d)))
                using (var drawFormat = new StringFormat())
                using (var drawFont = new System.Drawing.Font("Arial", 6))
                using (var drawBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White))
                using (var graphic = System.Drawing.Graphics.FromImage(bitmap))
                {

                    drawFormat.LineAlignment = StringAlignment.Center;
                    drawFormat.Alignment = StringAlignment.Center;
                    graphic.SmoothingMode = SmoothingMode.AntiAlias;

                    // The disc is one scaled unit smaller than the 17-unit bitmap, while the text
                    // below is centred over the full bitmap.
                    graphic.FillEllipse((new System.Drawing.SolidBrush(color)), new System.Drawing.RectangleF(0, 0, StiScaleUI.XXI(16d), StiScaleUI.YYI(16d)));

                    // Either initial may be missing; a user with only a first name gets a single
                    // letter, and a user with neither name gets an empty string on the disc.
                    var firstInitial = "";
                    var lastInitial = "";
                    if (!string.IsNullOrEmpty(user.FirstName))
                    {
                        firstInitial = user.FirstName.Substring(0, 1);
                    }

                    if (!string.IsNullOrEmpty(user.LastName))
                    {
                        lastInitial = user.LastName.Substring(0, 1);
                    }

                    var fullInitial = string.Format("{0}{1}", firstInitial, lastInitial);
                    graphic.DrawString(fullInitial, drawFont, drawBrush, new System.Drawing.RectangleF(0, 0, StiScaleUI.XXI(17d), StiScaleUI.YYI(17d)), drawFormat);

                    return StiWpfImageHelper.GetImageSource(bitmap);
                }
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;
            // Called once straight away so the current theme is applied without waiting for the
            // next change.
            StiUXTheme_ThemeChanged(null, null);
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            // The theme event is static, so unsubscribing stops it holding this control after it
            // leaves the visual tree.
            StiUXTheme.ThemeChanged -= StiUXTheme_ThemeChanged;
        }

        private void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            CheckThemeState();
        }

        #endregion

        #region Handlers

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-parented; detaching here makes the
            // session-restore logic below run only once.
            Loaded -= OnLoaded;

            accountLoginMenuControl = new StiAccountLoginMenuControl();
            accountLoginMenuControl.LogoutClick += AccountLoginMenuControl_LogoutClick;
            accountLoginMenuControl.AccountClick += (_, _) => InvokeAccountClick();

            buttonUserLogo.DropDownContent = accountLoginMenuControl;

            StiUserInfo.UserInfoChanged += OnUserInfoChanged;

            // Looks for the saved user file first. The temp files are only read when no user file
            // exists, and they are deleted right after reading, so they are used once.
            var licenseKeyFromUserFile = StiAccountHelper.LoadLicenseKeyFromFile();
            var userFile = StiAccountHelper.LoadAccountUserFromFile();

            if (userFile == null)
            {
                //try loading from temp file in case if user didn't remember
                licenseKeyFromUserFile = StiAccountHelper.LoadLicenseKeyFromTempFile();
                userFile = StiAccountHelper.LoadUserFromTempFile();

                StiAccountHelper.DeleteLicenseKeyTempFile();
                StiAccountHelper.DeleteUserTempFile();
            }

            // A saved session is restored when there is a license key, or a user file marked
            // RememberMe, and no user is signed in yet.
            if (licenseKeyFromUserFile != null || (userFile != null && userFile.RememberMe))
            {
                if (StiAccountSettings.CurrentAccount != null &&
                    StiAccountSettings.CurrentAccount.User == null)
                {
                    StiAccountUser user = null;

                    if (userFile != null)
                    {
                        user = userFile;
                    }
                    else
                    {
                        // With only a license key, a minimal user is built from the key's owner
                        // and user name.
                        user = new StiAccountUser()
                        {
                            FirstName = licenseKeyFromUserFile.Owner,
                            UserName = licenseKeyFromUserFile.UserName,
                            DesignerSpecification = StiDesignerSpecification.Auto
                        };
                    }

                    StiAccountSettings.CurrentAccount.User = user;
                    // Raising the shared change event is what refreshes this control's buttons and
                    // avatar.
                    StiUserInfo.InvokeUserInfoChanged();

                    return;
                }
            }

            // An already signed-in user only needs the UI refreshed.
            if (StiAccountSettings.CurrentAccount != null && StiAccountSettings.CurrentAccount.User != null)
            {
                StiUserInfo.InvokeUserInfoChanged();
                return;
            }

            var dialog = StiAccountSettings.CurrentAccount.AccountCreater.GetAuthorizationWindow();
            dialog.CheckClose = true;
            var owner = StiWindowHelper.FindWindow(this);
            // With nothing to restore, the dialog is shown modally against the host window's
            // handle; closing it without a true result closes that host window.
            if (dialog.ShowDialog(new WindowInteropHelper(owner).Handle) != true)
            {
                owner.Close();
            }
        }

        private void AccountLoginMenuControl_LogoutClick(object sender, EventArgs e)
        {
            ActiveProgress(true);
            // Logout runs on the UI thread between the two ActiveProgress calls, so the control
            // stays disabled until Logout returns.
            StiUserInfo.Logout();
            ActiveProgress(false);
        }

        private void OnLoginClick(object sender, RoutedEventArgs e)
        {
            ShowAuthorizationWindow(false);
        }

        private void OnUserInfoChanged(object sender, EventArgs e)
        {
            // Runs the update synchronously on the control's dispatcher, so it works whichever
            // thread raises UserInfoChanged.
            Dispatcher.Invoke(DispatcherPriority.Normal, (RoutedEventHandler)((sender1, args1) =>
            {
                if (StiAccountSettings.CurrentAccount.User != null)
                {
                    this.buttonLogin.Visibility = Visibility.Collapsed;
                    this.buttonUserLogo.Visibility = Visibility.Visible;
                    // The avatar is built here and then built again on the next line; both paths
                    // set logoImage.Source.
                    this.RefreshEllipseInitialsBackground();
                    logoImage.Source = this.GetImageAccount(StiAccountSettings.CurrentAccount.User);
                    logoName.Text = StiAccountSettings.CurrentAccount.User.FirstName + " " + StiAccountSettings.CurrentAccount.User.LastName;
                }
                else
                {
                    this.buttonLogin.Visibility = Visibility.Visible;
                    this.buttonUserLogo.Visibility = Visibility.Collapsed;
                    // Unchecking the logo button and restoring hit-testing makes the hidden avatar
                    // button usable again for the next sign-in.
                    buttonUserLogo.IsChecked = false;
                    buttonUserLogo.IsHitTestVisible = true;
                }
            }), (object)this, new object[1]
            {
                new RoutedEventArgs()
            });
        }

        #endregion

        #region Constructors

        public StiLoginMenuControlV2()
        {
            InitializeComponent();
            // Localize runs before theming and before any Loaded handler, which is why it
            // tolerates the missing account menu.
            Localize();
            StiWpfV3ThemeHelper.InitTheme(this);

            // OnLoaded detaches itself after the first load, while This_Loaded and This_Unloaded
            // stay attached for every load and unload.
            Loaded += OnLoaded;
            Loaded += This_Loaded;
            Unloaded += This_Unloaded;
        }

        #endregion
    }
}
#endregion
