/*
 * Resolves an internal hyperlink against a page. Text starting with ## is looked up as a component
 * tag, and text starting with a single # as a bookmark. The page itself counts as a candidate in
 * both searches.
 */
namespace Stimulsoft.Server.Objects
{
	internal static class StiFindHyperlinkHelper
	{
		internal static bool FindHyperlink(Stimulsoft.Report.Components.StiPage page, string hyperlink)
		{
			if (hyperlink == null)
				return false;

			// The ## test runs first because ## also starts with #. "##Total" searches tags for
			// Total, while "##" alone is too short and falls to the # check, which then looks for
			// the bookmark "#".
			if (hyperlink.Length > 2 && hyperlink.Substring(0, 2) == "##")
				return FindComponentByTag(page, hyperlink.Substring(2, hyperlink.Length - 2));

			if (hyperlink.Length > 1 && hyperlink.Substring(0, 1) == "#")
				return FindComponentByBookmark(page, hyperlink.Substring(1, hyperlink.Length - 1));

			return false;
		}

		internal static bool FindComponentByTag(Stimulsoft.Report.Components.StiPage page, string value)
		{
			if (page.TagValue != null && page.TagValue.ToString() == value)
				return true;

			var comps = page.GetComponents();
			foreach (Stimulsoft.Report.Components.StiComponent component in comps)
			{
				if (component.TagValue != null && component.TagValue.ToString() == value)
					return true;
			}

			return false;
		}

		internal static bool FindComponentByBookmark(Stimulsoft.Report.Components.StiPage page, string value)
		{
			if (page.BookmarkValue != null && page.BookmarkValue.ToString() == value)
				return true;

			var comps = page.GetComponents();
			foreach (Stimulsoft.Report.Components.StiComponent component in comps)
			{
				if (component.BookmarkValue != null && component.BookmarkValue.ToString() == value)
					return true;
			}

			return false;
		}
	}
}
