/*
 * Keeps very big report thumbnails in the "report-verybig-thumbnails" partition, reading stored
 * bytes back as an StiReportThumbnail.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiReportVeryBigThumbnails : StiResource
    {
        private static StiReportVeryBigThumbnails resource;
        public static StiReportVeryBigThumbnails Resource
        {
            get
            {
                return resource ?? (resource = new StiReportVeryBigThumbnails());
            }
        }

        public override string PartitionKey
        {
            get
            {
                return "report-verybig-thumbnails";
            }
        }

        internal StiReportThumbnail GetReportThumbnail(string key)
        {
            var bytes = Get(key);
            // A missing key returns null instead of a thumbnail object.
            return bytes == null ? null : new StiReportThumbnail(bytes, false);
        }

        internal void SaveReportThumbnail(string key, StiReportThumbnail thumbnail)
        {
            // A null thumbnail or null content writes nothing, so any earlier entry stays.
            if (thumbnail != null && thumbnail.Content != null)
                Save(key, thumbnail.Content);
        }
    }
}
