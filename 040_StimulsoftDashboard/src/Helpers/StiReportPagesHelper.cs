/*
 * Collects report pages for dashboard rendering. FetchAllPages returns the enabled pages, minus
 * the nested ones unless skipNesting is set. FetchAllNestedPages gathers pages returned by
 * elements' GetNestedPages, plus pages left with Skip set after sub-report and drill-down
 * preparation. It then clears Skip on those pages, so calling it changes report state.
 */
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Engine;
using Stimulsoft.Dashboard.Components;

namespace Stimulsoft.Dashboard.Helpers
{
	public static class StiReportPagesHelper
	{
		/// <summary>
		/// Shared across all reports so PrepareSubReportsAndDrillDownPages runs on one thread at a
		/// time.
		/// </summary>
		private static object lockObject = new object();

		public static List<StiPage> FetchAllPages(StiReport report, bool skipNesting = false)
		{
			if (report == null)
				return new List<StiPage>();

			var pages = report?
				.Pages
				.OfType<StiPage>()
				.Where(p => p.IsEnabled);

			// With skipNesting every enabled page is returned, nested ones included.
			if (skipNesting)
				return pages.ToList();

			return pages
				.Except
				(
					FetchAllNestedPages(report)
				)
				.ToList();
		}

		public static List<StiPage> FetchAllNestedPages(StiReport report)
		{
			var nestedPages = new List<StiPage>();
			if (report == null)
				return nestedPages;

			var pages = report?
				.Pages
				.OfType<StiPage>()
				.ToList();

			foreach (var page in pages)
			{
				var dashboards = page
					.GetComponents()
					.ToList()
					.Where(c => c is StiElement);

				foreach (var dashboard in dashboards)
				{
					StiElement element = dashboard as StiElement;
					var pgs = element.GetNestedPages();
					if (pgs != null)
						nestedPages.AddRange(pgs);
				}
			}

			lock (lockObject)
			{
				StiRenderProviderV2.PrepareSubReportsAndDrillDownPages(report);
			}

			// Only IsPage pages are checked; skipped ones join the nested list once, and then Skip
			// is reset on every one of them.
			var skipped = report.Pages
							   .ToList()
							   .Where(p => p.IsPage)
							   .ToList();

			skipped
				.Where(p => p.Skip && !nestedPages.Contains(p))
				.ToList()
				.ForEach(p => nestedPages.Add(p));

			skipped.ForEach(p => p.Skip = false);
			return nestedPages;
		}
	}
}
