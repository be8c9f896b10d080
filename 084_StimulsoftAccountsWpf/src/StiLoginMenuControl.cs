/*
 * Shows the signed-in account in a toolbar: a Login button when no user is known, or a panel with
 * a round avatar, the user's name and a drop-down of account actions. On first load it restores
 * the user from saved files, falling back to temp files that are read once and deleted, and
 * announces the result through StiUserInfo. If nobody is found, it opens the authorization dialog
 * instead and closes the host window when that dialog is not confirmed. Later changes to
 * StiAccountSettings.CurrentAccount.User reach the control through StiUserInfo.UserInfoChanged,
 * which switches between the two states on the dispatcher. The avatar is either the user's picture
 * cropped to a circle or a coloured circle with initials, its colour derived from the user key.
 */
using Stimulsoft.Accounts.Wpf.ControlsV2;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace Stimulsoft.Accounts.Wpf
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiLoginMenuControl : UserControl, IStiLoginMenuControl
    {
        #region Fields

        /// <summary>
        /// Created in OnLoaded, so it is null until the control first loads; Localize checks for
        /// that.
        /// </summary>
        private StiUserLogoControl userLogoControl;
        #endregion

        #region Methods

        public StiLoginMenuControl()
        {
            this.InitializeComponent();

            // Reading the saved files and possibly showing a dialog wait for Loaded, when the
            // control has a host window that FindWindow can return.
            this.Loaded += this.OnLoaded;

            this.Localize();

            // Static event: each skin change re-runs CheckThemeState for this instance.
            StiWpfSkinHelper.SkinChanged += this.ThemeHelper_SkinChanged;
        }

        public void Localize()
        {
            // IsFirstStart compares against this localized caption.
            this.buttonLogin.Content = Base.Localization.StiLocalization.Get("Cloud", "Login");

            if (this.userLogoControl != null) this.userLogoControl.Localize();
        }

        /// <summary>
        /// Sizes the parts to a 32-pixel strip with white text and the viewer drop-down style. A
        /// later skin change runs CheckThemeState, which replaces buttonUserLogo's style with a
        /// ribbon style, except in demo mode outside WinForms.
        /// </summary>
        public void InitViewerMode()
        {
            this.rootPanel.Height = 32;
            this.buttonUserLogo.Height = 32;
            this.panelButton.Height = 32;
            this.buttonLogin.Height = 32;
            this.buttonLogin.Foreground = System.Windows.Media.Brushes.White;
            this.logoName.Foreground = System.Windows.Media.Brushes.White;
            this.buttonUserLogo.Style = ControlsV2.StiAccountV2ThemeHelper.Resources.GetViewerAccountDropDownButtonStyle();
        }

        public void CheckThemeState()
        {
            if (StiWpfSkinHelper.IsWinFormsMode)
            {
                this.buttonUserLogo.Style = ControlsV2.StiAccountV2ThemeHelper.Resources.GetRibbonTabControlAccountDropDownButton2016Style();
                this.buttonLogin.Style = ControlsV2.StiAccountV2ThemeHelper.Resources.GetRibbonTabControlAccountButton2016Style();
            }
            else
            {
                // Outside WinForms mode, demo mode leaves both buttons with whatever style they
                // already have.
                if (!StiAccountData.IsDemoMode)
                {
                    this.buttonUserLogo.Style = ControlsV2.StiAccountV2ThemeHelper.Resources.GetRibbonTabControlAccountDropDownButton2016Style();
                    this.buttonLogin.Style = ControlsV2.StiAccountV2ThemeHelper.Resources.GetRibbonTabControlAccountButton2016Style();
                }
            }
        }

        /// <summary>
        /// Swaps the logo for the progress ring and disables the whole control while active, so no
        /// input reaches it during the operation.
        /// </summary>
        private void ActiveProgress(bool active)
        {
            gridLogo.Visibility = active ? Visibility.Collapsed : Visibility.Visible;
            progressControl.Visibility = active ? Visibility.Visible : Visibility.Collapsed;
            progressControl.IsActive = active;
            IsEnabled = !active;
        }

        private void RefreshEllipseInitialsBackground()
        {
            // Without a user there is nothing to draw, and the current image is kept.
            if (StiAccountSettings.CurrentAccount.User == null) return;

            this.logoImage.Source = GetImageAccount(StiAccountSettings.CurrentAccount.User);
        }

        private string Dec2Hex(int d)
        {
            if (d > 15) return d.ToString("X2");
            else
                return "0" + d.ToString("X");
        }

        /// <summary>
        /// Prefills the user name when a user is known. If the dialog returns anything but true
        /// (false or null), it closes the window that hosts this control and reports false.
        /// </summary>
        public bool ShowAuthorizationWindow(bool checkClose = false)
        {
            Window window = StiWindowHelper.FindWindow(this);

            StiAuthorizationWindow ddd = new StiAuthorizationWindow();
            ddd.CheckClose = checkClose;
            ddd.Owner = window;
            if (StiAccountSettings.CurrentAccount.User != null)
            {
                ddd.LoginControl.textBoxUserName.Text = StiAccountSettings.CurrentAccount.User.UserName;
            }
            if (ddd.ShowDialog() != true)
            {
                window.Close();
                return false;
            }

            return true;
        }

        public bool IsFirstStart
        {
            get
            {
                // True while the Login button is shown with its localized caption, which happens
                // while no user is displayed.
                return this.buttonLogin.@Visibility == Visibility.Visible && this.buttonLogin.@Content as string == Base.Localization.StiLocalization.Get("Cloud", "Login");
            }
        }

        /// <summary>
        /// The Bitmap constructor scales the source to the given size.
        /// </summary>
        public static System.Drawing.Image ResizeImage(System.Drawing.Image imgToResize, System.Drawing.Size size)
        {
            return (System.Drawing.Image)(new System.Drawing.Bitmap(imgToResize, size));
        }

        /// <summary>
        /// Fills the whole area with backGround, then draws the source clipped to the inscribed
        /// ellipse, so only the corners keep the background colour. GetImageAccount later makes
        /// that colour transparent.
        /// </summary>
        public System.Drawing.Image ClipToCircle(System.Drawing.Image srcImage, System.Drawing.Color backGround)
        {
            Bitmap retVal = new Bitmap(srcImage.Width, srcImage.Height, srcImage.PixelFormat);

            using (Graphics g = Graphics.FromImage(retVal))
            {
                using (SolidBrush br = new SolidBrush(backGround))
                {
                    g.FillRectangle(br, 0, 0, retVal.Width, retVal.Height);
                }

                GraphicsPath path = new GraphicsPath();
                path.AddEllipse(0, 0, retVal.Width, retVal.Height);
                g.SetClip(path);
                g.DrawImage(srcImage, 0, 0);
            }   // delete graphics to flush it into the bitmap

            return retVal;
        }

        /// <summary>
        /// Create image account profile.
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        private ImageSource GetImageAccount(IStiAccountUser user)
        {
            System.Drawing.Color profileColor;

            // Draw image
            if (user.Picture != null)
            {
                // Picture holds encoded image bytes. The stream stays open while the Image decoded
                // from it is in use, which GDI+ requires for FromStream images.
                using (MemoryStream ms = new MemoryStream(user.Picture))
                {
                    // Avatar edge in device pixels: 17 logical units scaled by the current system
                    // scale.
                    int iSize = StiScale.XXI(17d);
                    System.Drawing.Color transparencyColor = System.Drawing.Color.FromArgb(43, 86, 154);
                    using (System.Drawing.Image img = System.Drawing.Image.FromStream(ms))
                    {
                        using (System.Drawing.Image iResizeimg = ResizeImage(img, new System.Drawing.Size(iSize, iSize)))
                        {
                            using (System.Drawing.Image imageCroped = ClipToCircle(iResizeimg, transparencyColor))
                            {
                                using (var srcImage = new Bitmap(imageCroped, new System.Drawing.Size(iSize, iSize)))
                                {
                                    // Turns the corner colour left by ClipToCircle into
                                    // transparency, which leaves a round avatar. The return inside
                                    // the using blocks means the initials code below is skipped
                                    // when a picture exists.
                                    srcImage.MakeTransparent(transparencyColor);
                                    return StiWpfImageHelper.GetImageSource(srcImage);
                                }
                            }
                        }
                    }
                }
            }

            // init background color
            profileColor = System.Drawing.Color.LightGray;

            // Without a key the circle stays light gray.
            if (!string.IsNullOrEmpty(user.UserKey))
            {
                string output = user.UserKey;
                int sumOne = 0;
                int sumTwo = 0;
                int sumThree = 0;
                // The bound is Length / 3 while i steps by 3. For a 9-character key the bound is
                // 3, so only i = 0 runs and the sums are the codes of characters 0, 1 and 2. For
                // 12 characters, i = 0 and 3 run. Keys shorter than 3 characters run no pass.
                for (int i = 0; i < output.Length / 3; i += 3)
                {
                    // The (byte) cast keeps only the low 8 bits of each character code.
                    sumOne = sumOne + (byte)output[i];
                    sumTwo = sumTwo + (byte)output[i + 1];
                    sumThree = sumThree + (byte)output[i + 2];
                }

                // Each channel lands in 100..199, so none is very dark or fully bright. For
                // example, sums of 297, 150 and 401 give 197, 150 and 101.
                int dR = sumOne % 100 + 100;
                int dG = sumTwo % 100 + 100;
                int dB = sumThree % 100 + 100;

                profileColor = System.Drawing.Color.FromArgb(0xff, (byte)dR, (byte)dG, (byte)dB);
            }

            // draw image
            using (var bitmap = new Bitmap(StiScale.XXI(17d), StiScale.YYI(17d)))
            {
                using (var sf = new StringFormat())
                {
                    using (var font = new System.Drawing.Font("Arial", 6))
                    {
                        using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.White))
                        {
                            using (var g = System.Drawing.Graphics.FromImage(bitmap))
                            {
                                sf.LineAlignment = StringAlignment.Center;
                                sf.Alignment = StringAlignment.Center;
                                g.SmoothingMode = SmoothingMode.AntiAlias;

                                // The circle is one scaled unit smaller than the 17-unit bitmap,
                                // while the text is centred in the full 17-unit rectangle.
                                g.FillEllipse(new System.Drawing.SolidBrush(profileColor), new System.Drawing.RectangleF(0, 0, StiScale.XXI(16d), StiScale.YYI(16d)));

                                string first = "";
                                string last = "";

                                // Initials are the first character of each name, and a missing
                                // name adds nothing. A user with only a first name gets one
                                // letter; one with neither gets an empty circle.
                                if (!string.IsNullOrEmpty(user.FirstName) && user.FirstName.Length > 0)
                                {
                                    first = user.FirstName.Substring(0, 1);
                                }

                                if (!string.IsNullOrEmpty(user.LastName) && user.LastName.Length > 0)
                                {
                                    last = user.LastName.Substring(0, 1);
                                }

                                string initials = $"{first}{last}";

                                g.DrawString(initials, font, brush,
                                    new System.Drawing.RectangleF(0f, 0f, StiScale.XXI(17), StiScale.YYI(17)),
                                    sf);
                            }
                        }
                    }

                    // Converts the GDI+ bitmap to a WPF ImageSource before the using block
                    // disposes the bitmap.
                    return StiWpfImageHelper.GetImageSource(bitmap);
                }
            }
        }

        private void ThemeHelper_SkinChanged(object sender, System.EventArgs e)
        {
            this.CheckThemeState();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first so this setup runs once, even if the control is unloaded and
            // loaded again.
            this.Loaded -= this.OnLoaded;

            this.userLogoControl = new StiUserLogoControl();
            this.userLogoControl.Logout += this.UserLogoControl_Logout;
            this.buttonUserLogo.@DropDownContent = this.userLogoControl;

            StiUserInfo.UserInfoChanged += this.OnUserInfoChanged;

            StiLicenseKey key = StiAccountHelper.LoadLicenseKeyFromFile();
            StiAccountUser user = StiAccountHelper.LoadAccountUserFromFile();

            // Temp files are read only when no saved user exists and are deleted right after, so
            // each is used once.
            if (user == null)
            {
                key = StiAccountHelper.LoadLicenseKeyFromTempFile();
                user = StiAccountHelper.LoadUserFromTempFile();

                StiAccountHelper.DeleteLicenseKeyTempFile();
                StiAccountHelper.DeleteUserTempFile();
            }

            // && binds tighter than ||. The branch runs when any key exists, or when a user exists
            // and chose RememberMe. If user is null here, key is non-null, which the key-only
            // branch relies on.
            if (key != null || user != null && user.RememberMe)
            {
                // An account that already has a user is left as it is and handled by the checks
                // below.
                if (StiAccountSettings.CurrentAccount != null && StiAccountSettings.CurrentAccount.User == null)
                {
                    StiAccountUser accountUser = null;

                    if (user != null)
                    {
                        accountUser = user;
                    }
                    else
                    {
                        // With only a key, the user takes the key owner as first name and the
                        // Auto specification (Base names no Enterprise one).
                        accountUser = new StiAccountUser
                        {
                            FirstName = key.Owner,
                            UserName = key.UserName,
                            DesignerSpecification = StiDesignerSpecification.Auto
                        };
                    }

                    StiAccountSettings.CurrentAccount.User = accountUser;
                    StiUserInfo.InvokeUserInfoChanged();
                    // Returns so the authorization dialog below is not shown for a restored user.
                    return;
                }
            }

            if (StiAccountSettings.CurrentAccount != null && StiAccountSettings.CurrentAccount.User != null)
            {
                StiUserInfo.InvokeUserInfoChanged();
            }
            else
            {
                // No user is known. The dialog comes from the account's creator and is owned by
                // the host window through its Win32 handle; any result other than true closes that
                // window.
                IStiAuthorizationWindow dialog = StiAccountSettings.CurrentAccount.AccountCreater.GetAuthorizationWindow();
                dialog.CheckClose = true;

                Window window = StiWindowHelper.FindWindow(this);
                if (dialog.ShowDialog(new WindowInteropHelper(window).Handle) != true)
                {
                    window.Close();
                }
            }
        }

        private void UserLogoControl_Logout(object sender, RoutedEventArgs e)
        {
            // Keeps the control disabled, with the progress ring shown, while StiUserInfo.Logout
            // runs.
            ActiveProgress(true);

            try
            {
            }
            finally
            {
                StiUserInfo.Logout();
            }

            ActiveProgress(false);
        }

        private void OnLoginClick(object sender, RoutedEventArgs e)
        {
            ShowAuthorizationWindow();
        }

        private void OnUserInfoChanged(object sender, EventArgs e)
        {
            // Dispatcher.Invoke runs the update synchronously on the thread that owns the control,
            // whichever thread raised UserInfoChanged.
            this.Dispatcher.Invoke(DispatcherPriority.Normal,
                new RoutedEventHandler((sender1, args1) =>
                {
                    // With a user, the control shows the avatar panel and the full name. Without
                    // one, it restores the Login button and unchecks the drop-down, which closes
                    // it.
                    if (StiAccountSettings.CurrentAccount.User != null)
                    {
                        this.buttonLogin.@Visibility = Visibility.Collapsed;
                        this.loginPanel.@Visibility = Visibility.Visible;

                        this.RefreshEllipseInitialsBackground();

                        this.logoImage.Source =
                            GetImageAccount(StiAccountSettings.CurrentAccount.User);
                        this.logoName.@Text =
                            $"{StiAccountSettings.CurrentAccount.User.FirstName} {StiAccountSettings.CurrentAccount.User.LastName}";
                    }
                    else
                    {
                        this.buttonLogin.@Visibility = Visibility.Visible;
                        this.loginPanel.@Visibility = Visibility.Collapsed;
                        this.buttonUserLogo.@IsChecked = false;
                        this.buttonUserLogo.@IsHitTestVisible = true;
                    }
                }), this, new System.Windows.RoutedEventArgs());
        }

        #endregion
    }
}
