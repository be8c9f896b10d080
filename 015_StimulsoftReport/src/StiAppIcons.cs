using System.Drawing;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The icons of the program's windows: of the designer and its forms, of the other windows and of the
    /// services' configurator. The pictures are not in the tree: each is a blank placeholder of 16x16.
    /// </summary>
    public static class StiAppIcons
    {
        #region Methods
        /// <summary>
        /// The icon of the designer and of the forms it opens.
        /// </summary>
        public static Icon GetDesignerIcon()
        {
            return GetBlankIcon();
        }

        /// <summary>
        /// The icon of the program's other windows.
        /// </summary>
        public static Icon GetIcon()
        {
            return GetBlankIcon();
        }

        /// <summary>
        /// The icon of the services' configurator.
        /// </summary>
        public static Icon GetServiceConfiguratorIcon()
        {
            return GetBlankIcon();
        }

        private static Icon GetBlankIcon()
        {
            using (var bitmap = new Bitmap(16, 16))
                return Icon.FromHandle(bitmap.GetHicon());
        }
        #endregion
    }
}
