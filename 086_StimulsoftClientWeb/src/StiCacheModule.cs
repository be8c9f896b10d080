/*
 * On the first Init call in the process, deletes the thumbnail cache directory with all its
 * contents and creates it again empty. A static flag skips this on later Init calls.
 * GetReportThumbnailsPath picks the folder: under the Temp environment folder when there is no
 * current HttpContext, otherwise the application-mapped path with a trailing backslash.
 */
using System;
using System.Web;
using System.IO;

namespace Stimulsoft.Client.Web
{
    public class StiCacheModule : IHttpModule
    {
        public static string THUMBS_CACHE_DIR = "Cache\\Thumbs";
        /// <summary>
        /// Static, so it is shared by every module instance and set even when the delete or create
        /// failed.
        /// </summary>
        private static bool Cleared = false;

        public void Init(HttpApplication application)
        {
            if (!Cleared)
            {
                try
                {
                    if (Directory.Exists(GetReportThumbnailsPath())) Directory.Delete(GetReportThumbnailsPath(), true);
                    Directory.CreateDirectory(GetReportThumbnailsPath());
                }
                catch (Exception ex)
                {
                    // Failures are only written to the console; Init still returns normally and
                    // the flag is still set.
                    Console.WriteLine(ex.StackTrace);
                }

                Cleared = true;
            }
        }

        #region Methods.Helpers
        private static bool IsDesignMode
        {
            get
            {
                return HttpContext.Current == null;
            }
        }

        public static string GetReportThumbnailsPath()
        {
            if (IsDesignMode) 
            {
                var tempPath = System.Environment.GetEnvironmentVariable("Temp");
                return Path.Combine(tempPath, "DorlaRelClient\\" + THUMBS_CACHE_DIR);
            }
            else 
                return HttpContext.Current.Server.MapPath(THUMBS_CACHE_DIR) + "\\";
        }
        #endregion

        public void Dispose()
        {
        }
    }
}
