/*
 * Decides whether a hyperlink target exists on a page by reading its prefix. "##" looks up a
 * component tag and "#" looks up a bookmark. Each lookup tests the page first and then its
 * components, comparing the value's ToString with exact ordinal equality.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Server.Reports.Objects
{
    internal static class StiFindHyperlinkHelper
    {
        internal static bool FindHyperlink(StiPage page, string hyperlink)
        {
            if (hyperlink == null) return false;

            // "##Total" searches tags for "Total" and "#Top" searches bookmarks for "Top". A bare
            // "##" is too short for the tag branch and ends up searching bookmarks for "#".
            if (hyperlink.Length > 2 && hyperlink.Substring(0, 2) == "##")
                return FindComponentByTag(page, hyperlink.Substring(2, hyperlink.Length - 2));

            else if (hyperlink.Length > 1 && hyperlink.Substring(0, 1) == "#")
                return FindComponentByBookmark(page, hyperlink.Substring(1, hyperlink.Length - 1));

            // A null link, a bare "#" or a link with no leading "#" never matches.
            return false;
        }

        internal static bool FindComponentByTag(StiPage page, string value)
        {
            if (page.TagValue != null && page.TagValue.ToString() == value)
                return true;

            foreach (StiComponent component in page.GetComponents())
            {
                if (component.TagValue != null && component.TagValue.ToString() == value)
                    return true;
            }
            return false;
        }

        internal static bool FindComponentByBookmark(StiPage page, string value)
        {
            if (page.BookmarkValue != null && page.BookmarkValue.ToString() == value)
                return true;

            foreach (StiComponent component in page.GetComponents())
            {
                if (component.BookmarkValue != null && component.BookmarkValue.ToString() == value)
                    return true;
            }
            return false;
        }
    }
}
