/*
 * Serves the images for the accounts WPF screens as scalable images loaded from resources embedded
 * in this assembly. Most public getters build a dotted name from their group and image name and
 * pass it, with a default pixel size, to one of two private helpers. GetResource reads only from
 * the main image root. GetThemeResource also hands over the light and dark roots, so the shared
 * controls helper can pick a variant for the current theme. Both helpers share one cache
 * dictionary, which the handler wired up in the static constructor empties when the icon set
 * changes, or when the app theme changes under the default icon set. One GDI method instead draws
 * a day count onto a bitmap and assigns it straight to a WPF Image control.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Controls;
using SDDrawing = System.Drawing;

namespace Stimulsoft.Accounts.Wpf.Images
{
    public static class StiAccountImages
    {
        #region Cache

        /// <summary>
        /// Shared by plain and themed lookups and passed by ref into the controls helper together
        /// with the addToCache flag. Because both kinds of image live here, clearing it on a theme
        /// change also drops plain images, which are then simply loaded again on their next
        /// request.
        /// </summary>
        private static Dictionary<string, StiScaleImage> cacheResources = new Dictionary<string, StiScaleImage>();
        #endregion


        #region Fields
        /// <summary>
        /// Resources are read from the assembly that holds this class, so the image files must be
        /// embedded here under the root names below.
        /// </summary>
        private static Assembly assembly = typeof(StiAccountImages).Assembly;
        /// <summary>
        /// Snapshots taken when the class is first initialized. The theme handler compares the live
        /// values against them to decide whether cached images are stale, and then updates them.
        /// </summary>
        private static StiAppThemeAppearance oldAppTheme = StiUXTheme.ActualAppTheme;
        private static StiUIIconSet oldIconSet = StiUXTheme.IconSet;
        #endregion

        #region Public paths
        /// <summary>
        /// Prefixes of the embedded resource names. The GDI method below spells out a full name
        /// under RootPath, ending with the _x2.png suffix.
        /// </summary>
        private const string RootPath = "Stimulsoft.Accounts.Wpf.Images";
        private const string RootDarkPath = "Stimulsoft.Accounts.Wpf.ImagesDark";
        private const string RootLightPath = "Stimulsoft.Accounts.Wpf.ImagesLight";
        #endregion

        #region Constructors
        /// <summary>
        /// Subscribes both theme events to a single handler. Field initializers run before this
        /// body, so the snapshots and the subscription both reflect the moment the class is first
        /// touched.
        /// </summary>
        static StiAccountImages()
        {
            StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;
            StiUXTheme.IconSetInternalChanged += StiUXTheme_ThemeChanged;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Delegates to the shared controls helper. The result is nullable; a null result means the
        /// resource is requested with no paint colour, the same as leaving the argument out.
        /// </summary>
        private static Nullable<System.Drawing.Color> GetAccentColor()
        {
            return StiControlsWpfImages.GetAccentColor();
        }

        /// <summary>
        /// Square overload that uses one size for both width and height. GetResource("X", 32) asks
        /// for a 32x32 image, and the default gives 16x16.
        /// </summary>
        private static StiScaleImage GetResource(string path, int defaultSize = 16, StiImageSize size = StiImageSize.Default, bool addToCache = true, Nullable<Color> paintColor = null)
        {
            return GetResource(path, defaultSize, defaultSize, size, addToCache, paintColor);
        }

        /// <summary>
        /// Plain lookup: it always passes RootPath alone, never the light or dark roots. paintColor
        /// is handed on unchanged; the Authorization icons fill it with the accent colour.
        /// ProductsColor.GetByIdent treats a null result from here as a missing image.
        /// </summary>
        private static StiScaleImage GetResource(string imageName, int defaultWidth, int defaultHeight, StiImageSize size = StiImageSize.Default, bool addToCache = true,
            Nullable<Color> paintColor = null)
        {
            return StiControlsWpfImages.GetResourceInternal(assembly, RootPath, ref cacheResources, imageName, defaultWidth, defaultHeight, size, addToCache, paintColor);
        }

        /// <summary>
        /// Square overload for themed lookups; the size defaults to 16, as in GetResource.
        /// </summary>
        private static StiScaleImage GetThemeResource(string path, int defaultSize = 16, StiImageSize size = StiImageSize.Default, bool addToCache = true)
        {
            return GetThemeResource(path, defaultSize, defaultSize, size, addToCache);
        }

        /// <summary>
        /// Themed lookup: the helper receives the main, light and dark roots together, and no paint
        /// colour is passed. The variant therefore comes from the helper, not from tinting.
        /// </summary>
        private static StiScaleImage GetThemeResource(string imageName, int defaultWidth, int defaultHeight, StiImageSize size = StiImageSize.Default,
            bool addToCache = true)
        {
            return StiControlsWpfImages.GetThemeResourceInternal(assembly, RootPath, RootLightPath, RootDarkPath, ref cacheResources, imageName, defaultWidth, defaultHeight,
                size, addToCache);
        }

        /// <summary>
        /// Both events share this handler and it clears the cache only when something relevant
        /// changed. A change of icon set always clears it.
        /// </summary>
        private static void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            bool clearCache = false;

            if (oldIconSet != StiUXTheme.IconSet)
            {
                oldIconSet = StiUXTheme.IconSet;
                clearCache = true;
            }
            // oldIconSet has already been updated above, so this tests the new icon set. Under any
            // non-default set a light/dark switch is ignored and oldAppTheme keeps its earlier
            // value. Example: with the default set, switching from dark to light clears the cache
            // and records light.
            if (oldIconSet == StiUIIconSet.Default && oldAppTheme != StiUXTheme.ActualAppTheme)
            {
                oldAppTheme = StiUXTheme.ActualAppTheme;
                clearCache = true;
            }

            // Images are not rebuilt here; each is reloaded and cached again on the next getter
            // call.
            if (clearCache)
                cacheResources.Clear();
        }
        #endregion

        /// <summary>
        /// The image as a WPF bitmap (the V2 controls' icons).
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage ToWpfBitmapImage(StiScaleImage image)
        {
            // Thin wrapper over the image's own conversion, so callers only need to reference this
            // class.
            return image.ToBitmapImage();
        }

        /// <summary>
        /// Shows the image in a WPF image control (the controls' InitImage).
        /// </summary>
        public static void InitImage(System.Windows.Controls.Image image, StiScaleImage scaleImage, bool forceUpdate = false)
        {
            // Argument order is swapped relative to the helper, which takes the scale image first.
            // The mode is fixed to Normal, and forceUpdate is passed straight through.
            StiControlsWpfImages.InitImage(scaleImage, image, StiScaleImageMode.Normal, forceUpdate);
        }

        #region Account
        /// <summary>
        /// Themed icons. Most accept an optional size, passed by name so that the 16 pixel default
        /// stays in place; Merge and UserAdd always use the default size.
        /// </summary>
        public static class Account
        {
            public static StiScaleImage Subscriptions(StiImageSize size = StiImageSize.Default)
            {
                return GetThemeResource("Account.Subscriptions", size: size);
            }

            public static StiScaleImage Merge()
            {
                return GetThemeResource("Account.Merge");
            }

            public static StiScaleImage Profile(StiImageSize size = StiImageSize.Default)
            {
                return GetThemeResource("Account.Profile", size: size);
            }

            public static StiScaleImage Role(StiImageSize size = StiImageSize.Default)
            {
                return GetThemeResource("Account.Role", size: size);
            }

            public static StiScaleImage Update(StiImageSize size = StiImageSize.Default)
            {
                return GetThemeResource("Account.Update", size: size);
            }

            public static StiScaleImage User(StiImageSize size = StiImageSize.Default)
            {
                return GetThemeResource("Account.User", size: size);
            }

            public static StiScaleImage UserAdd()
            {
                return GetThemeResource("Account.UserAdd");
            }

            public static StiScaleImage Users(StiImageSize size = StiImageSize.Default)
            {
                return GetThemeResource("Account.Users", size: size);
            }

        }
        #endregion

        #region Actions
        /// <summary>
        /// All of these are themed except Refresh, which goes through GetResource and so is read
        /// only from RootPath.
        /// </summary>
        public static class Actions
        {
            public static StiScaleImage ExternalLink()
            {
                return GetThemeResource("Actions.ExternalLink");
            }

            public static StiScaleImage Refresh()
            {
                return GetResource("Actions.Refresh");
            }

            public static StiScaleImage ResetZoom()
            {
                return GetThemeResource("Actions.ResetZoom");
            }

            public static StiScaleImage ZoomMinus()
            {
                return GetThemeResource("Actions.ZoomMinus");
            }

            public static StiScaleImage ZoomPlus()
            {
                return GetThemeResource("Actions.ZoomPlus");
            }
        }
        #endregion

        #region Authorization
        /// <summary>
        /// Logo is a non-square 228x24 image. The four field icons are 16 pixel images with the
        /// accent colour that is current at the time of the call passed as their paint colour.
        /// </summary>
        public class Authorization
        {
            public static StiScaleImage Logo()
            {
                return GetResource("Authorization.Logo", 228, 24);
            }

            public static StiScaleImage Email()
            {
                return GetResource("Authorization.Email", 16, paintColor: GetAccentColor());
            }

            public static StiScaleImage Login()
            {
                return GetResource("Authorization.Login", 16, paintColor: GetAccentColor());
            }

            public static StiScaleImage Password()
            {
                return GetResource("Authorization.Password", 16, paintColor: GetAccentColor());
            }

            public static StiScaleImage Url()
            {
                return GetResource("Authorization.Url", 16, paintColor: GetAccentColor());
            }
        }
        #endregion

        #region AuthorizationSocial
        /// <summary>
        /// Sign-in provider icons, requested as 32 pixel squares from the plain root.
        /// </summary>
        public class AuthorizationSocial
        {
            public static StiScaleImage Google()
            {
                return GetResource("AuthorizationSocial.Google", 32);
            }

            public static StiScaleImage Github()
            {
                return GetResource("AuthorizationSocial.Github", 32);
            }
        }
        #endregion

        #region CloudWindow
        /// <summary>
        /// Uses the 16 pixel default size from the plain root.
        /// </summary>
        public static class CloudWindow
        {
            public static StiScaleImage DotSeparator()
            {
                return GetResource("CloudWindow.DotSeparator");
            }
        }
        #endregion

        #region GetStarted
        /// <summary>
        /// Large images at 96 pixels, except BigDesigner, which is requested at 176.
        /// </summary>
        public static class GetStarted
        {
            public static StiScaleImage Demo()
            {
                return GetResource("GetStarted.Demo", 96);
            }

            public static StiScaleImage DesignerJS()
            {
                return GetResource("GetStarted.DesignerJS", 96);
            }

            public static StiScaleImage Designer()
            {
                return GetResource("GetStarted.Designer", 96);
            }

            public static StiScaleImage BigDesigner()
            {
                return GetResource("GetStarted.BigDesigner", 176);
            }
        }
        #endregion

        #region GetStartedSkillLevel
        /// <summary>
        /// 64 pixel square images; each method name and its resource name are spelled the same way,
        /// Creater included.
        /// </summary>
        public static class GetStartedSkillLevel
        {
            public static StiScaleImage Beginner()
            {
                return GetResource("GetStartedSkillLevel.Beginner", 64);
            }

            public static StiScaleImage Creater()
            {
                return GetResource("GetStartedSkillLevel.Creater", 64);
            }

            public static StiScaleImage Developer()
            {
                return GetResource("GetStartedSkillLevel.Developer", 64);
            }
        }
        #endregion

        #region GetStartedSmall
        /// <summary>
        /// 32 pixel counterparts of three of the GetStarted images, with matching names.
        /// </summary>
        public static class GetStartedSmall
        {
            public static StiScaleImage Demo()
            {
                return GetResource("GetStartedSmall.Demo", 32);
            }

            public static StiScaleImage Designer()
            {
                return GetResource("GetStartedSmall.Designer", 32);
            }

            public static StiScaleImage DesignerJS()
            {
                return GetResource("GetStartedSmall.DesignerJS", 32);
            }
        }
        #endregion

        #region Notifications
        /// <summary>
        /// Two fixed colour variants at 16 pixels from the plain root; the caller picks which one
        /// to show.
        /// </summary>
        public static class Notifications
        {
            public static StiScaleImage BellBlack()
            {
                return GetResource("Notifications.BellBlack");
            }

            public static StiScaleImage BellWhite()
            {
                return GetResource("Notifications.BellWhite");
            }
        }
        #endregion

        #region MessageBox
        /// <summary>
        /// Expression-bodied getters at 32 pixels; Warning64 is in the same group but requested at
        /// 64.
        /// </summary>
        public static class MessageBox
        {
            public static StiScaleImage Error() => GetResource("MessageBox.Error", 32);

            public static StiScaleImage Information() => GetResource("MessageBox.Information", 32);

            public static StiScaleImage Question() => GetResource("MessageBox.Question", 32);

            public static StiScaleImage Warning() => GetResource("MessageBox.Warning", 32);

            public static StiScaleImage Warning64() => GetResource("MessageBox.Warning64", 64);
        }
        #endregion

        #region ProgressMarker
        /// <summary>
        /// The foreground name is appended to the group name as given. For example,
        /// GetByForeground("ProgressMarkerWhite") builds "ProgressMarker.ProgressMarkerWhite", the
        /// same name ProgressMarkerWhite uses.
        /// </summary>
        public static class ProgressMarker
        {
            public static StiScaleImage ProgressMarkerWhite() => GetResource("ProgressMarker.ProgressMarkerWhite");

            /// <summary>
            /// The marker drawn in the colour of a skin's foreground (its name).
            /// </summary>
            public static StiScaleImage GetByForeground(string foreground) => GetResource($"ProgressMarker.{foreground}");
        }
        #endregion

        #region NotificationsBig
        /// <summary>
        /// Sizes differ per image: most are 96 pixel squares, while Expired, Purchase,
        /// SubscriptionsOut10 and SubscriptionsOut30 ask for 112.
        /// </summary>
        public static class NotificationsBig
        {
            public static StiScaleImage Email()
            {
                return GetResource("NotificationsBig.Email", 96);
            }

            public static StiScaleImage Expired()
            {
                return GetResource("NotificationsBig.Expired", 112);
            }

            public static StiScaleImage Locked()
            {
                return GetResource("NotificationsBig.Locked", 96);
            }

            public static StiScaleImage MaxActivations()
            {
                return GetResource("NotificationsBig.MaxActivations", 96);
            }

            public static StiScaleImage Message()
            {
                return GetResource("NotificationsBig.Message", 96);
            }

            public static StiScaleImage NewProduct()
            {
                return GetResource("NotificationsBig.NewProduct", 96);
            }

            public static StiScaleImage Purchase()
            {
                return GetResource("NotificationsBig.Purchase", 112);
            }

            public static StiScaleImage Recovery()
            {
                return GetResource("NotificationsBig.Recovery", 96);
            }

            public static StiScaleImage SubscriptionExpired()
            {
                return GetResource("NotificationsBig.SubscriptionExpired", 96);
            }

            public static StiScaleImage SubscriptionsOut10()
            {
                return GetResource("NotificationsBig.SubscriptionsOut10", 112);
            }

            public static StiScaleImage SubscriptionsOut20()
            {
                return GetResource("NotificationsBig.SubscriptionsOut20", 96);
            }

            public static StiScaleImage SubscriptionsOut30()
            {
                return GetResource("NotificationsBig.SubscriptionsOut30", 112);
            }

            public static StiScaleImage TrialExpired()
            {
                return GetResource("NotificationsBig.TrialExpired", 96);
            }
        }
        #endregion

        #region NotificationsGdi
        public static class NotificationsGdi
        {
            /// <summary>
            /// Bypasses the cache and the scale-image helpers. It loads the x2 PNG for the current
            /// UI language straight from the manifest, draws the day count onto a copy with GDI+,
            /// and configures the given control. The image parameter is passed by ref, but only its
            /// properties are set, so the caller's reference is never replaced.
            /// </summary>
            [StiScaleIconSkipMethodTest]
            public static void GetTrialDaysLeftImage(int days, ref System.Windows.Controls.Image image)
            {
                // A Russian UI gets the Ru image and every other language gets the En one.
                // GetManifestResourceStream returns null when no resource has the given name.
                var stream = Base.Localization.Loc.IsRussian
                    ? assembly.GetManifestResourceStream("Stimulsoft.Accounts.Wpf.Images.NotificationsGdi.TrialDaysLeft_Ru_x2.png")
                    : assembly.GetManifestResourceStream("Stimulsoft.Accounts.Wpf.Images.NotificationsGdi.TrialDaysLeft_En_x2.png");

                using (var img = SDDrawing.Image.FromStream(stream))
                {
                    // Drawing goes onto a fresh bitmap with the source's pixel size. The bitmap
                    // outlives the inner using block and is converted for WPF only after the
                    // Graphics object has been disposed.
                    var bitmap = new SDDrawing.Bitmap(img.Width, img.Height);
                    // The point size is divided by the UI scale factor, while the bitmap itself is
                    // not rescaled. At factor 1 the size is 40, at 1.25 it is 32, and at 2 it is
                    // 20.
                    float fontSize = (float)(40 / Base.StiScaleUI.Factor);

                    using (var gr = SDDrawing.Graphics.FromImage(bitmap))
                    using (var font = new SDDrawing.Font("Arial", fontSize, SDDrawing.FontStyle.Bold))
                    {
                        // Clearing to transparent first keeps the PNG's transparent areas
                        // transparent once the image is drawn over it.
                        gr.Clear(SDDrawing.Color.Transparent);
                        gr.DrawImage(img, 0, 0);

                        string daysString = days.ToString();
                        // NoPrefix and NoPadding give a tight text box, and its size is what the
                        // rectangle below is centred on.
                        var size = System.Windows.Forms.TextRenderer.MeasureText(daysString, font, SDDrawing.Size.Empty,
                            System.Windows.Forms.TextFormatFlags.NoPrefix | System.Windows.Forms.TextFormatFlags.NoFullWidthCharacterBreak |
                            System.Windows.Forms.TextFormatFlags.NoPadding);
                        // Centres the text box against img.Height on both axes, then shifts it 6
                        // pixels left and 10 pixels down. Example: a height of 224 and a 60x50 box
                        // give x = (224-60)/2-6 = 76 and y = (224-50)/2+10 = 97.
                        var rect = new SDDrawing.Rectangle((img.Height - size.Width) / 2 - 6, (img.Height - size.Height) / 2 + 10, size.Width,
                            size.Height);
                        // Both colours are parsed from hex strings. The second colour is painted
                        // as the background of the text bounds behind the digits.
                        System.Windows.Forms.TextRenderer.DrawText(gr, daysString, font, rect, StiColor.Get("#76a797"), StiColor.Get("#d8d9dc"));
                    }
                    // The control is then fixed at 200x112 with Uniform stretch, which keeps the
                    // bitmap's aspect ratio inside that box and scales a wider bitmap down to fit
                    // the width.
                    image.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bitmap);
                    image.Width = 200;
                    image.Height = 112;
                    image.Stretch = System.Windows.Media.Stretch.Uniform;
                }
            }

            /// <summary>
            /// Cached scale-image versions of the same artwork without the number. The En image is
            /// requested at 200x112; the Ru image below is wider, at 240x112.
            /// </summary>
            public static StiScaleImage TrialDaysLeft_En()
            {
                return GetResource("NotificationsGdi.TrialDaysLeft_En", 200, 112);
            }

            public static StiScaleImage TrialDaysLeft_Ru()
            {
                return GetResource("NotificationsGdi.TrialDaysLeft_Ru", 240, 112);
            }
        }
        #endregion

        #region NotificationsSmall
        /// <summary>
        /// Uses the 16 pixel default size from the plain root.
        /// </summary>
        public static class NotificationsSmall
        {
            public static StiScaleImage ActionComplete()
            {
                return GetResource("NotificationsSmall.ActionComplete");
            }
        }
        #endregion

        #region NuGet
        /// <summary>
        /// Requested as an 80 pixel square from the plain root.
        /// </summary>
        public static class NuGet
        {
            public static StiScaleImage Default()
            {
                return GetResource("NuGet.Default", 80);
            }
        }
        #endregion

        #region ProductsColor
        public static class ProductsColor
        {
            /// <summary>
            /// Maps a product enum value to its icon by name. Any name containing "forms", in any
            /// case, uses the shared forms icon, and every other name is lower-cased into a
            /// resource name, so a value named Wpf would give "ProductsColor.wpf". When that lookup
            /// yields null, the ultimate icon is returned instead.
            /// </summary>
            [StiScaleIconSkipMethodTest]
            public static StiScaleImage GetByIdent(StiProductIdent ident)
            {
                string name = ident.ToString();
                var image = name.ToLower().Contains("forms") ? GetResource("ProductsColor.forms", 32) : GetResource("ProductsColor." + name.ToLowerInvariant(), 32);
                if (image == null)
                    image = GetResource("ProductsColor.ultimate", 32);

                return image;
            }

            /// <summary>
            /// Same mapping for the account product enum, so values of both enums with equal names
            /// resolve to the same icon files.
            /// </summary>
            [StiScaleIconSkipMethodTest]
            public static StiScaleImage GetByIdent(StiAccountProductIdent ident)
            {
                string name = ident.ToString();
                var image = name.ToLower().Contains("forms") ? GetResource("ProductsColor.forms", 32) : GetResource("ProductsColor." + name.ToLowerInvariant(), 32);
                if (image == null)
                    image = GetResource("ProductsColor.ultimate", 32);

                return image;
            }

            /// <summary>
            /// Direct getters at 32 pixels, one per icon file. Their lower-case names match the
            /// resource names that GetByIdent builds.
            /// </summary>
            public static StiScaleImage angular()
            {
                return GetResource("ProductsColor.angular", 32);
            }

            public static StiScaleImage avalonia()
            {
                return GetResource("ProductsColor.avalonia", 32);
            }

            public static StiScaleImage blazor()
            {
                return GetResource("ProductsColor.blazor", 32);
            }

            public static StiScaleImage dbsangular()
            {
                return GetResource("ProductsColor.dbsangular", 32);
            }

            public static StiScaleImage dbsblazor()
            {
                return GetResource("ProductsColor.dbsblazor", 32);
            }

            public static StiScaleImage dbsjs()
            {
                return GetResource("ProductsColor.dbsjs", 32);
            }

            public static StiScaleImage dbsphp()
            {
                return GetResource("ProductsColor.dbsphp", 32);
            }

            public static StiScaleImage dbspython()
            {
                return GetResource("ProductsColor.dbspython", 32);
            }

            public static StiScaleImage dbsweb()
            {
                return GetResource("ProductsColor.dbsweb", 32);
            }

            public static StiScaleImage dbswin()
            {
                return GetResource("ProductsColor.dbswin", 32);
            }

            public static StiScaleImage forms()
            {
                return GetResource("ProductsColor.forms", 32);
            }

            public static StiScaleImage java()
            {
                return GetResource("ProductsColor.java", 32);
            }

            public static StiScaleImage js()
            {
                return GetResource("ProductsColor.js", 32);
            }

            public static StiScaleImage net()
            {
                return GetResource("ProductsColor.net", 32);
            }

            public static StiScaleImage php()
            {
                return GetResource("ProductsColor.php", 32);
            }

            public static StiScaleImage python()
            {
                return GetResource("ProductsColor.python", 32);
            }

            public static StiScaleImage ultimate()
            {
                return GetResource("ProductsColor.ultimate", 32);
            }

            public static StiScaleImage web()
            {
                return GetResource("ProductsColor.web", 32);
            }

            public static StiScaleImage wpf()
            {
                return GetResource("ProductsColor.wpf", 32);
            }
        }
        #endregion

        #region Share
        /// <summary>
        /// ReturnItem is a plain 32 pixel image; the three access icons are themed and accept an
        /// optional size.
        /// </summary>
        public static class Share
        {
            public static StiScaleImage ReturnItem()
            {
                return GetResource("Share.ReturnItem", 32);
            }

            public static StiScaleImage ShareNoAccess(StiImageSize size = StiImageSize.Default)
            {
                return GetThemeResource("Share.ShareNoAccess", size: size);
            }

            public static StiScaleImage SharePublic(StiImageSize size = StiImageSize.Default)
            {
                return GetThemeResource("Share.SharePublic", size: size);
            }

            public static StiScaleImage ShareTeam(StiImageSize size = StiImageSize.Default)
            {
                return GetThemeResource("Share.ShareTeam", size: size);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Requested as a 64 pixel square from the plain root.
        /// </summary>
        public static class Update
        {
            public static StiScaleImage Logo()
            {
                return GetResource("Update.Logo", 64);
            }
        }
        #endregion
    }
}
