/*
 * Holds a bookmark as the packed bytes produced by StiBookmarkHelper.Save, and rebuilds it on
 * request.
 */
namespace Stimulsoft.Server.Reports.Objects
{
    public class StiReportBookmark
    {
        public byte[] Content { get; set; }

        /// <summary>
        /// Deserializes afresh on each call. It returns null when Content is null or empty.
        /// </summary>
        public Stimulsoft.Report.Components.StiBookmark GetBookmark()
        {
            return StiBookmarkHelper.Load(this.Content);
        }

        public StiReportBookmark()
        {
        }

        public StiReportBookmark(byte[] content)
        {
            this.Content = content;
        }

        public StiReportBookmark(Stimulsoft.Report.Components.StiBookmark bookmark)
        {
            // A null bookmark leaves Content null.
            this.Content = StiBookmarkHelper.Save(bookmark);
        }
    }
}
