/*
 * Holds the display and install details of one application in a get-started list; apart from
 * NameWithVersion, each member is a plain settable property.
 */
using System.IO;

using Stimulsoft.Base;

namespace Stimulsoft.Accounts.Wpf.GetStarted
{
    public class StiGetStartedApp
    {
        public string Name { get; set; }

        /// <summary>
        /// Taken from the last segment of PathAppInstall, so "C:\Apps\Tool" gives "Tool"; a null
        /// PathAppInstall gives null.
        /// </summary>
        public string NameWithVersion => Path.GetFileName(PathAppInstall);

        public StiScaleImage Icon { get; set; }

        public string Description1 { get; set; }

        public string Description2 { get; set; }

        public string UrlExe { get; set; }

        public string PathApp { get; set; }

        public string PathAppInstall { get; set; }
    }
}
