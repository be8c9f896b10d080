using System.Linq;
using Stimulsoft.Report.Dashboard.Helpers;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class PageNavigatorTests
    {
        private static string Layout(StiPageNavigator navigator)
        {
            return string.Join(" ", navigator.NavigationItems.Select(i => i.IsEllipsis ? "…" : i.IsSelected ? $"[{i.PageIndex + 1}]" : $"{i.PageIndex + 1}"));
        }

        /// <summary>
        /// The page buttons of a paged dashboard table: every page while they fit in the slots, else the first and last
        /// page and the current one with its neighbours, an ellipsis for each run left out; a page out of range is
        /// clamped, and a change of the current page is told once.
        /// </summary>
        [Fact]
        public void PagesAndEllipsesFollowTheCurrentPage()
        {
            var navigator = new StiPageNavigator { NumberOfPages = 5 };
            Assert.Equal("[1] 2 3 4 5", Layout(navigator));

            var changes = 0;
            navigator.CurrentPageIndexChanged += () => changes++;
            navigator.NumberOfPages = 20;
            Assert.Equal("[1] 2 3 4 5 … 20", Layout(navigator));

            navigator.CurrentPageIndex = 9;
            Assert.Equal("1 … 9 [10] 11 … 20", Layout(navigator));

            navigator.CurrentPageIndex = 100;
            Assert.Equal("1 … 16 17 18 19 [20]", Layout(navigator));
            Assert.Equal(2, changes);

            navigator.NavigationItemsCap = 3;
            Assert.Equal(7, navigator.NavigationItems.Count);
        }
    }
}
