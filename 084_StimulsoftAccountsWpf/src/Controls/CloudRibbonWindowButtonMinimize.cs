/*
 * Loads the minimize button's normal, mouse-over and pressed images and assigns them to the base
 * class's Bitmap properties. The normal image follows IsOffice2016, the other two follow the
 * current theme style, and a nonzero StiScale.Id selects the _x2 file variants throughout.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public class CloudRibbonWindowButtonMinimize : CloudRibbonWindowButtonBase
    {
        #region Fields
        /// <summary>
        /// Static, so every minimize button shares these images and each LoadIcons call replaces
        /// them for all instances.
        /// </summary>
        private static BitmapImage sourceNormal;
        private static BitmapImage sourceMouseOver;
        private static BitmapImage sourcePressed;
        #endregion

        #region Methods.override
        protected override void LoadIcons()
        {
            string modifier = string.Empty;
            if (Base.StiScale.Id != 0)
                modifier = "_x2";

            if (this.IsOffice2016)
            {
                sourceNormal = new BitmapImage(
                  new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Minimize/NormalWhite{modifier}.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                sourceNormal = new BitmapImage(
                    new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Minimize/Normal{modifier}.png", UriKind.RelativeOrAbsolute));
            }

            // Only StiThemesHelper.CurrentOffice2013Style shapes these names; for example,
            // StiScale.Id 0 gives Pressed plus the style's text plus .png for the pressed file.
            sourceMouseOver = new BitmapImage(
               new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Minimize/MouseOver{StiThemesHelper.CurrentOffice2013Style}{modifier}.png", UriKind.RelativeOrAbsolute));

            sourcePressed = new BitmapImage(
                 new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Minimize/Pressed{StiThemesHelper.CurrentOffice2013Style}{modifier}.png", UriKind.RelativeOrAbsolute));

            this.BitmapNormal = sourceNormal;
            this.BitmapMouseOver = sourceMouseOver;
            this.BitmapPressed = sourcePressed;
        }
        #endregion
    }
}
