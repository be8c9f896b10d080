/*
 * Loads the images for the button whose resources sit under MinimizeToWindow, for the normal,
 * mouse-over and pressed states, and assigns them to the base class's Bitmap properties.
 * IsOffice2016 picks the NormalWhite file over Normal, the current theme style names the other two
 * files, and a nonzero StiScale.Id appends _x2.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public class CloudRibbonWindowButtonMinimizeToWindow : CloudRibbonWindowButtonBase
    {
        #region Fields
        /// <summary>
        /// Static fields shared across all instances of this button; each LoadIcons call overwrites
        /// them.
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

            // With the flag set and StiScale.Id 0 the normal image is
            // MinimizeToWindow/NormalWhite.png; with the flag clear and a nonzero Id it is
            // MinimizeToWindow/Normal_x2.png.
            if (this.IsOffice2016)
            {
                sourceNormal = new BitmapImage(
                    new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/MinimizeToWindow/NormalWhite{modifier}.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                sourceNormal = new BitmapImage(
                    new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/MinimizeToWindow/Normal{modifier}.png", UriKind.RelativeOrAbsolute));
            }
            

            sourceMouseOver = new BitmapImage(
                 new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/MinimizeToWindow/MouseOver{StiThemesHelper.CurrentOffice2013Style}{modifier}.png", UriKind.RelativeOrAbsolute));

            sourcePressed = new BitmapImage(
                 new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/MinimizeToWindow/Pressed{StiThemesHelper.CurrentOffice2013Style}{modifier}.png", UriKind.RelativeOrAbsolute));

            this.BitmapNormal = sourceNormal;
            this.BitmapMouseOver = sourceMouseOver;
            this.BitmapPressed = sourcePressed;
        }
        #endregion
    }
}
