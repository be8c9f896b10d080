/*
 * Holds a bookmark as the bytes produced by StiBookmarkHelper.Save and rebuilds it on demand
 * through StiBookmarkHelper.Load, where null or empty Content gives a null bookmark.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiReportBookmark
    {
        public byte[] Content { get; set; }

        public Stimulsoft.Report.Components.StiBookmark GetBookmark()
        {
            return StiBookmarkHelper.Load(Content);
        }

        public StiReportBookmark()
        {

        }

        public StiReportBookmark(byte[] content)
        {
            Content = content;
        }

        public StiReportBookmark(Report.Components.StiBookmark bookmark)
        {
            Content = StiBookmarkHelper.Save(bookmark);
        }
    }
}
