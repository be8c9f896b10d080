/*
 * Finds the first element of a rendered page that a bookmark request points to and returns it, or
 * null if nothing matches; Find turns that result into a yes/no answer. The page itself is tested
 * before its components, so a page whose own bookmark or guid matches wins over any child. Under
 * the Sql engine only the bookmark text is compared. Under other engines a non-empty component
 * guid takes precedence, and bookmark text is compared only when no guid is given.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Server.Objects;
using System;

namespace Stimulsoft.Server.Reports.Objects
{
    public static class StiFindBookmarkHelper
    {
        public static bool Find(StiPage page, StiEngineType engineType, string componentGuid, string text, bool isManual)
        {
            return FindComponent(page, engineType, componentGuid, text, isManual) != null;
        }

        public static StiComponent FindComponent(StiPage page, StiEngineType engineType, string componentGuid, string text, bool isManual)
        {
            // Under the Sql engine the guid and isManual arguments are never read; only the
            // bookmark text decides the result.
            if (engineType == StiEngineType.Sql)
            {
                // Bookmark values are compared through ToString with ordinal, case-sensitive
                // string equality, so a bookmark "Top" does not match the text "top".
                if (page.BookmarkValue != null && page.BookmarkValue.ToString() == text)
                    return page;

                foreach (StiComponent component in page.GetComponents())
                {
                    if (component.BookmarkValue != null && component.BookmarkValue.ToString() == text)
                        return component;
                }
            }
            else
            {
                // A null or empty guid falls through to the bookmark comparison. A given guid that
                // matches nothing yields null without the text being tried.
                if (!string.IsNullOrEmpty(componentGuid))
                {
                    if (page.Guid == componentGuid)
                        return page;

                    foreach (StiComponent component in page.GetComponents())
                    {
                        if (component.Guid == componentGuid)
                            return component;
                    }
                }
                else if (isManual)
                {
                    if (page.BookmarkValue != null && page.BookmarkValue.ToString() == text)
                        return page;

                    foreach (StiComponent component in page.GetComponents())
                    {
                        if (component.BookmarkValue != null && component.BookmarkValue.ToString() == text)
                            return component;
                    }
                }
                else
                {
                    if (page.BookmarkValue != null && page.BookmarkValue.ToString() == text)
                        return page;

                    foreach (StiComponent component in page.GetComponents())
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
