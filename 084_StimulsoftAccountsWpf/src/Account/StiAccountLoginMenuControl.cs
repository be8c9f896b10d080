/*
 * A user-menu control shows the signed-in account's picture, full name and user name, and offers
 * My Cloud, My Account and Log Out actions that raise public events. The constructor localizes the
 * labels, fills the control from StiAccountSettings.CurrentAccount and rebuilds it whenever that
 * account's user info changes. The avatar is either the user's picture, scaled and clipped to a
 * circle, or a filled circle with the user's initials. The outline colour of the logo ellipse
 * follows the app theme: it is refreshed when the control loads and on each theme change while it
 * stays loaded.
 */
using System;
using System.Windows.Controls;
using System.IO;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base.Server;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using Image = System.Drawing.Image;

namespace Stimulsoft.Accounts.Wpf.Account
{
    [DesignTimeVisible(false)]
    public partial class StiAccountLoginMenuControl : UserControl, IStiAccountLoginMenuControl
    {
        public StiAccountLoginMenuControl()
        {
            Stimulsoft.Controls.Wpf.ControlsV3.StiWpfV3ThemeHelper.InitTheme(this);

            InitializeComponent();
            Localize();
            // Build runs before CheckState, so the theme-based stroke colour replaces the colour
            // GetImageAccount sets, while the stroke thickness set there is kept.
            Build();
            CheckState();
            StiAccountSettings.CurrentAccount.UserInfoChanged += CurrentAccount_UserInfoChanged;

            this.Loaded += This_Loaded;
            this.Unloaded += This_Unloaded;
        }

        public event EventHandler LogoutClick;

        /// <summary>
        /// All three Invoke methods raise their event with a null sender and null arguments, so
        /// handlers cannot rely on either.
        /// </summary>
        public void InvokeLogoutClick()
        {
            LogoutClick?.Invoke(null, null);
        }

        public event EventHandler AccountClick;

        public void InvokeAccountClick()
        {
            AccountClick?.Invoke(null, null);
        }

        public event EventHandler GoToCloudClick;

        public void InvokeGoToCloudClick()
        {
            GoToCloudClick?.Invoke(null, null);
        }

        public void Localize()
        {
            this.hyperlinkMyCloud.Content = Base.Localization.StiLocalization.Get("Cloud", "MyCloud");
            this.hyperlinkMyAccount.Content = Base.Localization.StiLocalization.Get("Cloud", "MyAccount");
            this.buttonLogOut.Content = Base.Localization.StiLocalization.Get("Cloud", "ButtonLogout");
        }

        private void CheckState()
        {
            // Dark theme gives a lighter grey outline (167) and any other theme a darker one
            // (118).
            ellipseLogo.Stroke = Base.Theme.StiUXTheme.ActualAppTheme == Base.Theme.StiAppThemeAppearance.Dark ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(167, 167, 167)) : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(118, 118, 118));
        }

        private void Build()
        {
            // With no user, the previous picture and texts stay as they are.
            if (StiAccountSettings.CurrentAccount.User == null)
                return;

            accountImage.Source = GetImageAccount(StiAccountSettings.CurrentAccount.User);
            textBlockName.Text = StiAccountSettings.CurrentAccount.User.FirstName + " " + StiAccountSettings.CurrentAccount.User.LastName;
            textBlockEmail.Text = StiAccountSettings.CurrentAccount.User.UserName;
        }

        /// <summary>
        /// The whole bitmap is first filled with backGround, and the source is then drawn through
        /// an elliptical clip, so only the corners outside the ellipse keep that colour. The result
        /// is a new bitmap that the caller must dispose.
        /// </summary>
        public Image ClipToCircle(Image srcImage, System.Drawing.Color backGround)
        {
            Image dstImage = new System.Drawing.Bitmap(srcImage.Width, srcImage.Height, srcImage.PixelFormat);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(dstImage))
            {
                using (System.Drawing.SolidBrush br = new System.Drawing.SolidBrush(backGround))
                {
                    g.FillRectangle(br, 0, 0, dstImage.Width, dstImage.Height);
                }

                System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
                gp.AddEllipse(0, 0, dstImage.Width, dstImage.Height);
                g.SetClip(gp);
                g.DrawImage(srcImage, 0, 0);
            }
            return dstImage;
        }

        /// <summary>
        /// Picks one of two avatar sources: the user's picture bytes when present, otherwise a
        /// drawn circle with initials. The ellipse outline is set here as well, 1 px thick with no
        /// UserKey and 2 px with one.
        /// </summary>
        private System.Windows.Media.ImageSource GetImageAccount(IStiAccountUser user)
        {
            ellipseLogo.Stroke = string.IsNullOrEmpty(user.UserKey) ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(38, 38, 38)) : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
            ellipseLogo.StrokeThickness = string.IsNullOrEmpty(user.UserKey) ? 1 : 2;

            // The 85-unit side is scaled by the UI scale, and both branches produce a square of
            // this size.
            int sizeImage = Base.StiScaleUI.XXI(85);

            if (user.Picture != null && user.Picture.Length > 0)
            {
                using (MemoryStream ms = new MemoryStream(user.Picture))
                {
                    var colorBackGround = System.Drawing.Color.FromArgb(43, 86, 154);
                    using (var image = System.Drawing.Bitmap.FromStream(ms))
                    {
                        using (var resize = ResizeImage(image, new System.Drawing.Size(sizeImage, sizeImage)))
                        {
                            using (var circleImage = ClipToCircle(resize, colorBackGround))
                            {
                                using (var imageCircleCrop = new System.Drawing.Bitmap(circleImage, sizeImage, sizeImage))
                                {
                                    // The corners that ClipToCircle filled with this blue become
                                    // transparent, which leaves a round avatar.
                                    imageCircleCrop.MakeTransparent(colorBackGround);
                                    return StiWpfImageHelper.GetImageSource(imageCircleCrop);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // With no UserKey the circle is white with #262626 text. With a key, the fill
                // comes from GetColor and the text is white.
                var rgba = string.IsNullOrEmpty(user.UserKey) ? System.Drawing.Color.White : GetColor(user.UserKey);
                var foreground = string.IsNullOrEmpty(user.UserKey) ? System.Drawing.ColorTranslator.FromHtml("#262626") : System.Drawing.Color.White;

                using (Bitmap picture = new Bitmap(sizeImage, sizeImage))
                using (StringFormat sf = new StringFormat())
                using (Font font = new Font("Arial", 32))
                using (SolidBrush foreBrush = new SolidBrush(foreground))
                using (Graphics gpicture = Graphics.FromImage(picture))
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Center;
                    gpicture.SmoothingMode = SmoothingMode.AntiAlias;
                    SolidBrush backBrush = new SolidBrush(rgba);

                    // The ellipse is one scaled unit smaller than the bitmap so that its edge is
                    // not cut off at the right and bottom.
                    gpicture.FillEllipse(backBrush, new System.Drawing.RectangleF(0, 0, sizeImage - Base.StiScaleUI.I1, sizeImage - Base.StiScaleUI.I1));

                    // Each initial is added only when that name part is non-empty, so the result
                    // can have zero, one or two letters.
                    string firstC = "", lastC = "";
                    if (!string.IsNullOrEmpty(user.FirstName))
                        firstC = user.FirstName.Substring(0, 1);
                    if (!string.IsNullOrEmpty(user.LastName))
                        lastC = user.LastName.Substring(0, 1);
                    var initial = string.Format("{0}{1}", firstC, lastC);

                    // The text rectangle is moved down by a scaled 3 units, which shifts the
                    // centred initials slightly lower.
                    gpicture.DrawString(initial, font, foreBrush, new System.Drawing.RectangleF(0f, Base.StiScaleUI.I3, sizeImage, sizeImage), sf);
                    return StiWpfImageHelper.GetImageSource(picture);
                }
            }
        }

        /// <summary>
        /// Derives a stable colour from the key. Characters are taken in groups of three while the
        /// index stays below Length / 3, and each group adds to the red, green and blue sums, with
        /// each character cast to byte. Each sum is then mapped to 100–199. Example: for
        /// "abcdefghi", Length / 3 is 3, so only i = 0 runs, and the sums 97, 98 and 99 become 197,
        /// 198 and 199. Keys shorter than three characters run no groups and give (100, 100, 100).
        /// </summary>
        private System.Drawing.Color GetColor(String key)
        {
            System.Drawing.Color color = System.Drawing.Color.White;
            if (!string.IsNullOrEmpty(key))
            {
                int redCount = 0, greenCount = 0, blueCount = 0;
                for (int i = 0; i < key.Length / 3; i += 3)
                {
                    redCount += (byte)key[i];
                    greenCount += (byte)key[i + 1];
                    blueCount += (byte)key[i + 2];
                }

                int red = redCount % 100 + 100;
                int green = greenCount % 100 + 100;
                int blue = blueCount % 100 + 100;

                color = System.Drawing.Color.FromArgb(255, (byte)red, (byte)green, (byte)blue);
            }

            return color;
        }

        public static Image ResizeImage(Image imgToResize, System.Drawing.Size size)
        {
            // Scales to exactly the given size without keeping the aspect ratio, and returns a new
            // bitmap that the caller disposes.
            return new Bitmap(imgToResize, size);
        }

        public int GetHeightControl()
        {
            return Base.StiScaleUI.YYI(200);
        }

        /// <summary>
        /// Subscribing on Loaded and unsubscribing on Unloaded ties the static ThemeChanged event
        /// to the control's time on screen. The immediate call catches up with any theme change
        /// made while the control was unloaded.
        /// </summary>
        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Base.Theme.StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;
            StiUXTheme_ThemeChanged(null, null);
        }

        private void This_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Base.Theme.StiUXTheme.ThemeChanged -= StiUXTheme_ThemeChanged;
        }

        private void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            CheckState();
        }

        private void HyperlinkLogOut_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            InvokeLogoutClick();
        }

        private void HyperlinkAccount_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            InvokeAccountClick();
        }

        private void HyperlinkStimulsoftCloud_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The event is raised before the browser opens. The URL carries a locale ("ru" or
            // "en") and the current user's session and user keys as query values.
            InvokeGoToCloudClick();
            var loc = Base.Localization.StiLocalization.IsRussian ? "ru" : "en";
            var url = "https://cloud.example//main.aspx?_loc=" + loc
                + "&_sessionkey=" + StiAccountSettings.CurrentAccount.User.SessionKey
                + "&_userkey=" + StiAccountSettings.CurrentAccount.User.UserKey;
            Base.StiProcess.Start(url);
        }

        private void CurrentAccount_UserInfoChanged(object sender, EventArgs e)
        {
            // The whole view is rebuilt from the current account, including a new avatar image.
            Build();
        }
    }
}
