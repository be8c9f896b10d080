/*
 * Persists report bookmarks in the "report-bookmarks" partition. SaveReportBookmark serializes an
 * StiBookmark with StiBookmarkHelper, and GetReportBookmark wraps the stored bytes in an
 * StiReportBookmark.
 */
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiReportBookmarks : StiResource
    {
        private static StiReportBookmarks resource;
        public static StiReportBookmarks Resource
        {
            get
            {
                return resource ?? (resource = new StiReportBookmarks());
            }
        }

        public override string PartitionKey
        {
            get
            {
                return "report-bookmarks";
            }
        }

        internal void SaveReportBookmark(string key, StiBookmark bookmark)
        {
            Save(key, StiBookmarkHelper.Save(bookmark));
        }

        internal StiReportBookmark GetReportBookmark(string key)
        {
            // Reads through the shared static instance, which uses the same partition. An absent
            // key returns null.
            var bytes = Resource.Get(key);
            return bytes == null ? null : new StiReportBookmark(bytes);
        }
    }
}
