using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Images
{
    /// <summary>
    /// The pictures of the base layer's own windows (the database error form), read from the resources of this
    /// assembly by name; none ships, so each is a blank placeholder of the asked size.
    /// </summary>
    public static class StiReportBaseImages
    {
        #region Properties
        public const string RootPath = "Stimulsoft.Report.Images";
        #endregion

        #region Methods
        public static Image GetImage(string path, StiImageSize size = StiImageSize.Normal)
        {
            return StiScaledImagesHelper.GetImage(typeof(StiReportBaseImages).Assembly, RootPath + "." + path, size);
        }
        #endregion

        #region class Notifications
        public static class Notifications
        {
            public static Image DataBaseError(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Notifications.DataBaseError", size);

            public static Image Expired(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Notifications.Expired", size);
        }
        #endregion
    }
}
