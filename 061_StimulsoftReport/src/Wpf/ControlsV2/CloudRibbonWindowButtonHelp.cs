/*
 * Loads the help button's normal, mouse-over and pressed icons for the cloud ribbon window and
 * hands them to the base button's bitmap properties. It picks scaled files and theme-dependent
 * variants. LoadIcons is the override that fills these properties, and GetV2ID reports which V2
 * control this is.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Wpf;
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class CloudRibbonWindowButtonHelp : CloudRibbonWindowButtonBase
    {
        #region Fields
        /// <summary>
        /// These fields are static, so all instances share them, and each LoadIcons call replaces
        /// them for all instances.
        /// </summary>
        private static BitmapImage sourceNormal;
        private static BitmapImage sourceMouseOver;
        private static BitmapImage sourcePressed;
        #endregion

        #region Methods override
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.CloudRibbonWindowButtonHelp;
        }

        protected override void LoadIcons()
        {
            // Every scale id other than x1 uses the _x2 files, e.g. Normal_x2.png, while x1 uses
            // Normal.png.
            string factor = string.Empty;
            if (StiScale.Id != SystemScaleID.x1)
                factor = "_x2";

            if (IsOffice2016)
            {
                sourceNormal = new BitmapImage(new Uri(string.Format("/Stimulsoft.Report.Wpf;component/Themes/Office2013/Help/NormalWhite{0}.png", factor), UriKind.RelativeOrAbsolute));
            }
            else
            {
                sourceNormal = new BitmapImage(new Uri(string.Format("/Stimulsoft.Report.Wpf;component/Themes/Office2013/Help/Normal{0}.png", factor), UriKind.RelativeOrAbsolute));
            }            
            
            // The current skin foreground goes before the scale suffix in the file name.
            sourceMouseOver = new BitmapImage(new Uri(string.Format("/Stimulsoft.Report.Wpf;component/Themes/Office2013/Help/MouseOver{0}{1}.png", StiWpfSkinHelper.CurrentForeground, factor), UriKind.RelativeOrAbsolute));
            sourcePressed = new BitmapImage(new Uri(string.Format("/Stimulsoft.Report.Wpf;component/Themes/Office2013/Help/Pressed{0}{1}.png", StiWpfSkinHelper.CurrentForeground, factor), UriKind.RelativeOrAbsolute));

            BitmapNormal = sourceNormal;
            BitmapMouseOver = sourceMouseOver;
            BitmapPressed = sourcePressed;
        }
        #endregion
    }
}
