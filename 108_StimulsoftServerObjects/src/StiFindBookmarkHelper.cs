/*
 * Searches one page and the components from its GetComponents for a match, testing the page itself
 * first. EngineV1 matches by bookmark text. Other engines match by component Guid when one is
 * given, and otherwise by bookmark text.
 */
namespace Stimulsoft.Server.Objects
{
    public static class StiFindBookmarkHelper
    {
        /// <summary>
        /// Reports whether FindComponent found the page or any of its components.
        /// </summary>
        public static bool Find(Stimulsoft.Report.Components.StiPage page, StiEngineType engineType, string componentGuid, string text, bool isManual)
        {
            return FindComponent(page, engineType, componentGuid, text, isManual) != null;
        }

        public static Stimulsoft.Report.Components.StiComponent FindComponent(Stimulsoft.Report.Components.StiPage page, StiEngineType engineType, string componentGuid, string text, bool isManual)
        {
            {
                if (engineType == StiEngineType.EngineV1)
                {
                    // Bookmarks are compared through ToString with ordinal, case-sensitive
                    // equality, so a bookmark of 5 matches the text "5". A null bookmark is
                    // skipped.
                    if (page.BookmarkValue != null && page.BookmarkValue.ToString() == text)
                        return page;

                    // Only components returned by GetComponents are searched, and the first match
                    // in that order is returned.
                    var comps = page.GetComponents();
                    foreach (Stimulsoft.Report.Components.StiComponent component in comps)
                    {
                        if (component.BookmarkValue != null && component.BookmarkValue.ToString() == text)
                            return component;
                    }
                }
                else
                {
                    // A non-empty Guid takes priority: text is ignored, and a Guid that is not
                    // found returns null without falling back to bookmark text.
                    if (!string.IsNullOrEmpty(componentGuid))
                    {
                        if (page.Guid == componentGuid)
                            return page;

                        var comps = page.GetComponents();
                        foreach (Stimulsoft.Report.Components.StiComponent component in comps)
                        {
                            if (component.Guid == componentGuid)
                                return component;
                        }

                        return null;
                    }

                    if (isManual)
                    {
                        if (page.BookmarkValue != null && page.BookmarkValue.ToString() == text)
                            return page;

                        var comps = page.GetComponents();
                        foreach (Stimulsoft.Report.Components.StiComponent component in comps)
                        {
                            if (component.BookmarkValue != null && component.BookmarkValue.ToString() == text)
                                return component;
                        }

                        return null;
                    }

                    if (page.BookmarkValue != null && page.BookmarkValue.ToString() == text)
                        return page;

                    var comps1 = page.GetComponents();
                    foreach (Stimulsoft.Report.Components.StiComponent component in comps1)
                    {
                        if (component.BookmarkValue != null && component.BookmarkValue.ToString() == text)
                            return component;
                    }
                }
            }

            return null;
        }                
    }
}
