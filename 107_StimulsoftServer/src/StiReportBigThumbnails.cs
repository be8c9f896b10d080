/*
 * Holds large report thumbnails and report pages in the "report-big-thumbnails" partition. A page
 * can be saved as an StiPage serialized through StiReportPageHelper or as raw bytes passed
 * straight through. Stored bytes are read back either as a page or wrapped in an
 * StiReportThumbnail.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiReportBigThumbnails : StiResource
    {
        private static StiReportBigThumbnails resource;
        public static StiReportBigThumbnails Resource
        {
            get
            {
                return resource ?? (resource = new StiReportBigThumbnails());
            }
        }

        public override string PartitionKey
        {
            get
            {
                return "report-big-thumbnails";
            }
        }

        internal void SavePage(string key, StiPage page)
        {
            Save(key, StiReportPageHelper.Save(page, false));
        }

        internal void SavePage(string key, byte[] page)
        {
            Save(key, page);
        }

        internal StiPage GetPage(string key)
        {
            var bytes = Get(key);
            // A missing key returns null instead of a deserialized page.
            return bytes == null ? null : StiReportPageHelper.Load(bytes);
        }

        internal StiReportThumbnail GetReportThumbnail(string key)
        {
            var bytes = Get(key);
            return bytes == null ? null : new StiReportThumbnail(bytes, false);
        }

        internal void SaveReportThumbnail(string key, StiReportThumbnail thumbnail)
        {
            // Nothing is written when the thumbnail or its content is null, so any existing entry
            // under the key stays in place.
            if (thumbnail != null && thumbnail.Content != null)
                Save(key, thumbnail.Content);
        }
    }
}
