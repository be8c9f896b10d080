/*
 * A WPF account menu that shows either a login button or the signed-in user's avatar and name,
 * with a drop-down for logging out. On first load it restores a user from saved or one-shot temp
 * files, or from a saved license key; if none is found it opens a modal sign-in dialog and closes
 * the host window if that dialog is not confirmed. Every change to the current account goes
 * through the StiUserInfo.UserInfoChanged event, which the control handles on its dispatcher to
 * swap the two buttons and draw a round avatar. That avatar is either the user's picture clipped
 * to a circle or a coloured disc with initials. Theme-change handling is attached on every load
 * and detached on every unload.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Stimulsoft.Controls.Wpf.ControlsV3;
using WinForms = System.Windows.Forms;

namespace Stimulsoft.Accounts.Wpf.Authorization
{
    [DesignTimeVisible(false)]
    public partial class StiLoginMenuControl : UserControl, Stimulsoft.Base.Server.IStiLoginMenuControl
    {
        #region Fields
        /// <summary>
        /// Created once, in the first Loaded handler, and used as the drop-down content of the user
        /// button; it stays null until then.
        /// </summary>
        private StiUserLogoControl userLogoControl;
        #endregion

        #region Properties
        public bool IsFirstStart
        {
            // True only while the login button is visible and still shows the localized login
            // text, which is the state OnUserInfoChanged leaves when no user is set.
            get => this.buttonLogin.Visibility == Visibility.Visible && this.buttonLogin.Content as string == Base.Localization.StiLocalization.Get("Cloud", "Login");
        }
        #endregion

        #region Methods
        public StiLoginMenuControl()
        {
            InitializeComponent();
            // OnLoaded removes itself on its first run, so the account restore and sign-in prompt
            // happen once even if the control is loaded again.
            this.Loaded += OnLoaded;

            // Runs before any Loaded handler, so at this point only the login button text is
            // localized because userLogoControl is still null.
            this.Localize();

            // These two handlers stay attached and pair up, so the theme subscription exists only
            // while the control is loaded.
            this.Loaded += This_Loaded;
            this.Unloaded += This_Unloaded;
        }

        public void Localize()
        {
            this.buttonLogin.Content = Base.Localization.StiLocalization.Get("Cloud", "Login");
            if (this.userLogoControl != null)
            {
                this.userLogoControl.Localize();
            }
        }

        public void InitViewerMode()
        {
            // Gives the panel and its buttons one fixed 32-unit height for the viewer layout.
            this.rootPanel.Height = 32;
            this.buttonUserLogo.Height = 32;
            this.panelButton.Height = 32;
            this.buttonLogin.Height = 32;
        }

        public void InitWhiteForegorund()
        {
            this.logoName.Foreground = Brushes.White;
        }

        public void CheckThemeState()
        {
            _ = StiAccountData.IsDemoMode;
        }

        private void ActiveProgress(bool active)
        {
            // Swaps the logo for the progress indicator and disables the whole control while busy,
            // so no second click can start another action.
            this.gridLogo.Visibility = active ? Visibility.Collapsed : Visibility.Visible;
            this.progressControl.Visibility = active ? Visibility.Visible : Visibility.Collapsed;
            this.progressControl.IsActive = active;
            this.IsEnabled = !active;
        }

        private void RefreshEllipseInitialsBackground()
        {
            if (Base.Server.StiAccountSettings.CurrentAccount.User == null)
                return;

            this.logoImage.Source = GetImageAccount(Base.Server.StiAccountSettings.CurrentAccount.User);
        }

        public bool ShowAuthorizationWindow(bool checkClose = false)
        {
            // Pre-fills the user name from the current account so a returning user only has to
            // enter the password.
            var ownerWindow = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(this);
            var window = new StiAuthorizationWindow
            {
                CheckClose = checkClose,
                Owner = ownerWindow
            };
            if (Base.Server.StiAccountSettings.CurrentAccount.User != null)
            {
                window.LoginControl.textBoxUserName.Text = Base.Server.StiAccountSettings.CurrentAccount.User.UserName;
            }

            // Only an explicit false counts as cancelled; a null dialog result also returns true.
            return !(window.ShowDialog() == false);
        }

        public static System.Drawing.Image ResizeImage(System.Drawing.Image imgToResize, System.Drawing.Size size)
        {
            // The Bitmap(Image, Size) constructor stretches the image to exactly the given size,
            // so aspect ratio is not kept.
            return new System.Drawing.Bitmap(imgToResize, size);
        }

        /// <summary>
        /// Fills the whole copy with the given colour, then limits drawing to the inscribed
        /// ellipse, so the corners keep that colour and only the circle shows the source. The
        /// caller owns and must dispose the returned bitmap.
        /// </summary>
        public System.Drawing.Image ClipToCircle(System.Drawing.Image srcImage, System.Drawing.Color backGround)
        {
            var dstImage = new System.Drawing.Bitmap(srcImage.Width, srcImage.Height, srcImage.PixelFormat);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(dstImage))
            {
                using (System.Drawing.SolidBrush br = new System.Drawing.SolidBrush(backGround))
                {
                    g.FillRectangle(br, 0, 0, dstImage.Width, dstImage.Height);
                }

                var r = new System.Drawing.Drawing2D.GraphicsPath();
                r.AddEllipse(0, 0, dstImage.Width, dstImage.Height);

                g.SetClip(r);
                g.DrawImage(srcImage, 0, 0);
            }
            return dstImage;
        }

        private ImageSource GetImageAccount(Base.Server.IStiAccountUser user)
        {
            if (user.Picture != null)
            {
                using (MemoryStream ms = new MemoryStream(user.Picture))
                {
                    // The avatar side length scaled from 17 for the current UI scale; both
                    // branches use it.
                    int size = Base.StiScaleUI.XXI(17); 

                    // This colour fills the corners outside the circle and is then made
                    // transparent in the final bitmap, leaving a round image on a clear
                    // background.
                    System.Drawing.Color backgroundGrayColor = System.Drawing.Color.FromArgb(43, 86, 154);
                    // Each intermediate image is disposed once the next one is built; only the
                    // final ImageSource leaves this block.
                    using (System.Drawing.Image img = System.Drawing.Image.FromStream(ms))
                    using(var resizeImg = ResizeImage(img, new System.Drawing.Size(size, size)))
                    using(var clippedImg = ClipToCircle(resizeImg, backgroundGrayColor))
                    using(var dstImg = new System.Drawing.Bitmap(clippedImg, new System.Drawing.Size(size, size)))
                    {
                        dstImg.MakeTransparent(backgroundGrayColor);
                        return StiWpfImageHelper.GetImageSource(dstImg);
                    }
                }
            }
            else
            {
                // Used when the user has no key, so keyless users all get the same light gray
                // disc.
                System.Drawing.Color color = System.Drawing.Color.LightGray;

                if (!string.IsNullOrEmpty(user.UserKey))
                {
                    int R = 0, G = 0, B = 0;
                    string str = user.UserKey;
                    for (int i = 0; i < str.Length / 3; i += 3)
                    {
                        R += (byte)str[i];
                        G += (byte)str[i + 1];
                        B += (byte)str[i + 2];
                    }
                    // Each channel is a character sum reduced modulo 100 and shifted by 100, so it
                    // always lies between 100 and 199, a mid-range colour that keeps the white
                    // initials readable. If no characters are summed, all three are 100.
                    int r = R % 100 + 100;
                    int g = G % 100 + 100;
                    int b = B % 100 + 100;

                    color = System.Drawing.Color.FromArgb(255, (byte)r, (byte)g, (byte)b);
                }

                using (var bmp = new System.Drawing.Bitmap(Base.StiScaleUI.XXI(17), Base.StiScaleUI.YYI(17)))
                using (var format = new System.Drawing.StringFormat())
                using (var font = new System.Drawing.Font("Arial", 6))
                using (var textBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White))
                using (var graphics = System.Drawing.Graphics.FromImage(bmp))
                {
                    format.LineAlignment = System.Drawing.StringAlignment.Center;
                    format.Alignment = System.Drawing.StringAlignment.Center;
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    // The disc is drawn at scaled size 16 inside a bitmap of scaled size 17,
                    // leaving a small margin at the right and bottom edges.
                    graphics.FillEllipse(new System.Drawing.SolidBrush(color), new System.Drawing.RectangleF(0, 0, Base.StiScaleUI.XXI(16), Base.StiScaleUI.YYI(16)));

                    // Either name may be missing, so each initial falls back to empty; for example
                    // FirstName "Ann" with no LastName gives just "A".
                    string firstSymbol = "";
                    string lastSymbol = "";
                    if (!string.IsNullOrEmpty(user.FirstName))
                    {
                        firstSymbol = user.FirstName.Substring(0, 1);
                    }
                    if (!string.IsNullOrEmpty(user.LastName))
                    {
                        lastSymbol = user.LastName.Substring(0, 1);
                    }
                    var initialText = $"{firstSymbol}{lastSymbol}";
                    // Centred both ways in the full bitmap area by the StringFormat set above.
                    graphics.DrawString(initialText, font, textBrush, new System.Drawing.RectangleF(0, 0, Base.StiScaleUI.XXI(17), Base.StiScaleUI.YYI(17)), format);

                    return StiWpfImageHelper.GetImageSource(bmp);
                }
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The event is reached through the type, so the subscription would keep this control
            // referenced; This_Unloaded removes it. The direct call applies the current theme
            // state at once.
            Base.Theme.StiUXTheme.ThemeChanged += this.StiUXTheme_ThemeChanged;

            this.StiUXTheme_ThemeChanged(null, null);
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            Base.Theme.StiUXTheme.ThemeChanged -= this.StiUXTheme_ThemeChanged;
        }

        private void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            this.CheckThemeState();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= OnLoaded;

            userLogoControl = new StiUserLogoControl();
            userLogoControl.Logout += this.UserLogoControl_Logout;

            this.buttonUserLogo.DropDownContent = userLogoControl;

            StiUserInfo.UserInfoChanged += OnUserInfoChanged;

            // License and user are first read from the saved files; if no user is found there,
            // both are replaced by the temp-file copies, which are deleted right after reading so
            // they are used only once.
            var savedLicense = StiAccountHelper.LoadLicenseKeyFromFile();
            var savedUser = StiAccountHelper.LoadAccountUserFromFile();

            if (savedUser == null)
            {
                savedLicense = StiAccountHelper.LoadLicenseKeyFromTempFile();
                savedUser = StiAccountHelper.LoadUserFromTempFile();
                StiAccountHelper.DeleteLicenseKeyTempFile();
                StiAccountHelper.DeleteUserTempFile();
            }

            // A restore happens only if a license key exists or the saved user asked to be
            // remembered, and only when the current account has no user yet.
            if (savedLicense != null || (savedUser != null && savedUser.RememberMe == true))
            {
                if (Base.Server.StiAccountSettings.CurrentAccount != null && Base.Server.StiAccountSettings.CurrentAccount.User == null)
                {
                    Base.Server.IStiAccountUser newUser = null;
                    if (savedUser != null)
                    {
                        newUser = savedUser;
                    }
                    else//token from license key
                    {
                        // With a license but no saved user, a minimal user is built from the
                        // license owner and user name.
                        newUser = new StiAccountUser()
                        {
                            FirstName = savedLicense.Owner,
                            UserName = savedLicense.UserName,
                            DesignerSpecification = Base.StiDesignerSpecification.Auto
                        };
                    }

                    Base.Server.StiAccountSettings.CurrentAccount.User = newUser;

                    // Raising the event lets OnUserInfoChanged switch the menu to the user button,
                    // and the return skips the sign-in prompt.
                    StiUserInfo.InvokeUserInfoChanged();

                    return;
                }
            }

            // A user set elsewhere before load is shown without prompting.
            if (Base.Server.StiAccountSettings.CurrentAccount != null && Base.Server.StiAccountSettings.CurrentAccount.User != null)
            {
                StiUserInfo.InvokeUserInfoChanged();

                return;
            }

            var AuthWindow = Base.Server.StiAccountSettings.CurrentAccount.AccountCreater.GetAuthorizationWindow();
            AuthWindow.CheckClose = true;

            var OwnerWindow = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(this);
            // The dialog is modal to the host window handle; anything other than a true result
            // closes the host window, so the app cannot be used signed out.
            if (AuthWindow.ShowDialog(new WindowInteropHelper(OwnerWindow).Handle) != true)
            {
                OwnerWindow.Close();
            }
        }

        private void UserLogoControl_Logout(object sender, RoutedEventArgs e)
        {
            this.ActiveProgress(true);
            try
            {
                // A one-shot timer delays the sign-in dialog so this handler finishes first.
                // StiUserInfo.Logout in the finally block and the end of the progress state both
                // run before the first tick.
                DispatcherTimer timer = new DispatcherTimer()
                {
                    Interval = TimeSpan.FromMilliseconds(400)
                };
                timer.Tick += (sender1, e1) =>
                {
                    var tickTimer = (DispatcherTimer)sender1;
                    // Stopping on the first tick keeps the dialog from opening more than once.
                    tickTimer.Stop();

                    var AuthWindow = Base.Server.StiAccountSettings.CurrentAccount.AccountCreater.GetAuthorizationWindow();
                    AuthWindow.CheckClose = true;

                    var ownerWindow = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(this);
                    if (AuthWindow.ShowDialog(new WindowInteropHelper(ownerWindow).Handle) != true)
                    {
                        ownerWindow.Close();
                    }
                };
                timer.Start();
            }
            catch { }
            finally
            {
                StiUserInfo.Logout();
            }
            this.ActiveProgress(false);
        }

        private void OnLoginClick(object sender, RoutedEventArgs e)
        {
            this.ShowAuthorizationWindow(false);
        }

        private void OnUserInfoChanged(object sender, EventArgs e)
        {
            // Dispatcher.Invoke runs the update synchronously on the control's thread, so the
            // event can be raised from any thread; the delegate gets this control and a fresh
            // RoutedEventArgs.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new RoutedEventHandler((sender1, args1) =>
            {
                if (Base.Server.StiAccountSettings.CurrentAccount.User != null)
                {
                    // Collapsing the login button also makes IsFirstStart false.
                    this.buttonLogin.Visibility = Visibility.Collapsed;
                    this.buttonUserLogo.Visibility = Visibility.Visible;

                    RefreshEllipseInitialsBackground();
                    this.logoImage.Source = GetImageAccount(Base.Server.StiAccountSettings.CurrentAccount.User);
                    this.logoName.Text = Base.Server.StiAccountSettings.CurrentAccount.User.FirstName + " " + Base.Server.StiAccountSettings.CurrentAccount.User.LastName;
                }
                else
                {
                    this.buttonLogin.Visibility = Visibility.Visible;
                    this.buttonUserLogo.Visibility = Visibility.Collapsed;
                    // Unchecking closes any open drop-down, and hit testing is turned back on so
                    // the button responds again the next time a user signs in.
                    this.buttonUserLogo.IsChecked = false;
                    this.buttonUserLogo.IsHitTestVisible = true;
                }
            }), this, new RoutedEventArgs());
        }
        #endregion
    }
}
