using System;
using System.IO;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Event data through which a handler can supply the localization stream the viewer uses; it is
    /// stored as given.
    /// </summary>
    public class StiLocalizationEventArgs : EventArgs
    {
        private Stream localization;
        /// <summary>
        /// Gets or sets localization file which is used in report viewer.
        /// </summary>
        public Stream Localization
        {
            get
            {
                return localization;
            }
            set
            {
                localization = value;
            }
        }
    }
}
