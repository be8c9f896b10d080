/*
 * Loads the maximize button's normal, mouse-over and pressed images and assigns them to the base
 * class's Bitmap properties. IsOffice2016 chooses between the Normal and NormalWhite files, and a
 * nonzero StiScale.Id appends _x2 to every file name.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public class CloudRibbonWindowButtonMaximize : CloudRibbonWindowButtonBase
    {
        #region Fields
        /// <summary>
        /// Static fields shared by all maximize buttons, overwritten on each LoadIcons call.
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
                   new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Maximize/NormalWhite{modifier}.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                sourceNormal = new BitmapImage(
                   new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Maximize/Normal{modifier}.png", UriKind.RelativeOrAbsolute));
            }

            // Unlike the close button, these two files always use
            // StiThemesHelper.CurrentOffice2013Style; DefaultStyle is not consulted. With
            // StiScale.Id 0, the mouse-over file is MouseOver followed by that style's text and
            // .png.
            sourceMouseOver = new BitmapImage(
                new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Maximize/MouseOver{StiThemesHelper.CurrentOffice2013Style}{modifier}.png", UriKind.RelativeOrAbsolute));

            sourcePressed = new BitmapImage(
                new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Maximize/Pressed{StiThemesHelper.CurrentOffice2013Style}{modifier}.png", UriKind.RelativeOrAbsolute));

            this.BitmapNormal = sourceNormal;
            this.BitmapMouseOver = sourceMouseOver;
            this.BitmapPressed = sourcePressed;
        }
        #endregion
    }
}
