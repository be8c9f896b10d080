/*
 * Supplies icon bitmaps for four custom window caption buttons that derive from
 * CloudRibbonWindowButtonBase. Each one overrides LoadIcons to fetch scaled images by resource
 * path. The close button sets normal, mouse-over and pressed images, while the other three set
 * only the normal image.
 */
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.Wpf
{
    [DesignTimeVisible(false)]
    public class DemoWindowClose : CloudRibbonWindowButtonBase
    {
        #region Fields
        /// <summary>
        /// These fields are static, so every close button shares them, and each LoadIcons call on
        /// any instance reloads and overwrites them.
        /// </summary>
        private static BitmapImage sourceNormal;
        private static BitmapImage sourceMouseOver;
        private static BitmapImage sourcePressed;
        #endregion

        #region Methods
        protected override void LoadIcons()
        {
            sourceNormal = GetScaleBitmap("WindowButtons/CloseNO");
            sourceMouseOver = GetScaleBitmap("WindowButtons/CloseMO");
            sourcePressed = GetScaleBitmap("WindowButtons/ClosePR");

            // The newly loaded shared images are handed to the base class's per-state bitmap
            // properties.
            BitmapNormal = sourceNormal;
            BitmapMouseOver = sourceMouseOver;
            BitmapPressed = sourcePressed;
        }
        #endregion
    }
    [DesignTimeVisible(false)]
    public class DemoWindowMaximize : CloudRibbonWindowButtonBase
    {
        protected override void LoadIcons()
        {
            // No mouse-over or pressed image is assigned here, so those states keep whatever the
            // base class holds.
            BitmapNormal = GetScaleBitmap("WindowButtons/Maximize");
        }
    }
    [DesignTimeVisible(false)]
    public class DemoWindowMinimize : CloudRibbonWindowButtonBase
    {
        protected override void LoadIcons()
        {
            BitmapNormal = GetScaleBitmap("WindowButtons/Minimize");
        }
    }
    [DesignTimeVisible(false)]
    public class DemoWindowMinimizeToWindow : CloudRibbonWindowButtonBase
    {
        protected override void LoadIcons()
        {
            BitmapNormal = GetScaleBitmap("WindowButtons/MinimizeToWindow");
        }
    }
}
