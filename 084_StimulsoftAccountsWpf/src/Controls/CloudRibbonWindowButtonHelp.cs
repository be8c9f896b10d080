/*
 * Loads the help button's images for the normal, mouse-over and pressed states and assigns them to
 * the base class's Bitmap properties. IsOffice2016 selects the White normal image, the current
 * theme style names the mouse-over and pressed files, and a nonzero StiScale.Id selects the _x2
 * files.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public class CloudRibbonWindowButtonHelp : CloudRibbonWindowButtonBase
    {
        #region Fields
        /// <summary>
        /// Shared by all help buttons; each LoadIcons call replaces them for every instance.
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

            // With IsOffice2016 false and StiScale.Id 0 the normal image is Help/Normal.png; with
            // the flag set and a nonzero Id it is Help/NormalWhite_x2.png.
            if (this.IsOffice2016)
            {
                sourceNormal = new BitmapImage(
                   new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Help/NormalWhite{modifier}.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                sourceNormal = new BitmapImage(
                    new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Help/Normal{modifier}.png", UriKind.RelativeOrAbsolute));
            }

            sourceMouseOver = new BitmapImage(
                 new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Help/MouseOver{StiThemesHelper.CurrentOffice2013Style}{modifier}.png", UriKind.RelativeOrAbsolute));

            sourcePressed = new BitmapImage(
                 new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Help/Pressed{StiThemesHelper.CurrentOffice2013Style}{modifier}.png", UriKind.RelativeOrAbsolute));

            this.BitmapNormal = sourceNormal;
            this.BitmapMouseOver = sourceMouseOver;
            this.BitmapPressed = sourcePressed;
        }
        #endregion
    }
}
