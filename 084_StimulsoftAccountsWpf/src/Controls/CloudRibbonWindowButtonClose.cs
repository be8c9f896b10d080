/*
 * Picks the close button's images for the normal, mouse-over and pressed states from resource
 * files and hands them to the base class's Bitmap properties. IsOffice2016 selects the White
 * normal image, a theme style value names the other two files, and a nonzero StiScale.Id switches
 * every file to its _x2 variant.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public class CloudRibbonWindowButtonClose : CloudRibbonWindowButtonBase
    {
        #region Fields
        /// <summary>
        /// Static, so all close buttons share these fields and each LoadIcons call overwrites them
        /// for every instance.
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
                   new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Close/NormalWhite{modifier}.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                sourceNormal = new BitmapImage(
                   new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Close/Normal{modifier}.png", UriKind.RelativeOrAbsolute));
            }

            // StiThemesHelper.DefaultStyle, when not null, is cast to StiOffice2013ThemeStyle and
            // replaces the current style; the chosen value's text becomes part of the mouse-over
            // and pressed file names.
            StiOffice2013ThemeStyle style = StiThemesHelper.CurrentOffice2013Style;
            if (StiThemesHelper.DefaultStyle != null)
                style = (StiOffice2013ThemeStyle)StiThemesHelper.DefaultStyle;

            sourceMouseOver = new BitmapImage(
                  new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Close/MouseOver{style}{modifier}.png", UriKind.RelativeOrAbsolute));

            sourcePressed = new BitmapImage(
                  new Uri($"/Stimulsoft.Accounts.Wpf;component/Themes/Office2013/Close/Pressed{style}{modifier}.png", UriKind.RelativeOrAbsolute));

            this.BitmapNormal = sourceNormal;
            this.BitmapMouseOver = sourceMouseOver;
            this.BitmapPressed = sourcePressed;
        }
        #endregion
    }
}
