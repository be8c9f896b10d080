using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The page buttons of a paged table: the pages to show within a number of slots (the cap), with an ellipsis
    /// for each run of pages left out; the first and the last page and the current one with its neighbours stay.
    /// </summary>
    public class StiPageNavigator
    {
        /// <summary>
        /// One slot of the navigator: a page button or an ellipsis.
        /// </summary>
        public class NavigationItem
        {
            public bool IsEllipsis { get; internal set; }

            public bool IsPage => !IsEllipsis;

            public int PageIndex { get; internal set; }

            public bool IsSelected { get; internal set; }
        }

        #region Events
        public event Action CurrentPageIndexChanged;

        public event Action NavigationItemsChanged;
        #endregion

        #region Properties
        /// <summary>
        /// First, ellipsis, previous, current, next, ellipsis, last.
        /// </summary>
        public int NavigationItemsMinimum => 7;

        public List<NavigationItem> NavigationItems { get; } = new List<NavigationItem>();

        private int numberOfPages;
        public int NumberOfPages
        {
            get
            {
                return numberOfPages;
            }
            set
            {
                value = Math.Max(0, value);
                if (numberOfPages == value) return;

                numberOfPages = value;
                if (currentPageIndex >= numberOfPages)
                    CurrentPageIndex = Math.Max(0, numberOfPages - 1);

                UpdateItems();
            }
        }

        private int currentPageIndex;
        public int CurrentPageIndex
        {
            get
            {
                return currentPageIndex;
            }
            set
            {
                value = Math.Max(0, Math.Min(value, numberOfPages - 1));
                if (currentPageIndex == value) return;

                currentPageIndex = value;
                UpdateItems();
                CurrentPageIndexChanged?.Invoke();
            }
        }

        private int navigationItemsCap = 7;
        public int NavigationItemsCap
        {
            get
            {
                return navigationItemsCap;
            }
            set
            {
                value = Math.Max(NavigationItemsMinimum, value);
                if (navigationItemsCap == value) return;

                navigationItemsCap = value;
                UpdateItems();
            }
        }
        #endregion

        #region Methods
        private void UpdateItems()
        {
            NavigationItems.Clear();

            var count = numberOfPages;
            var cap = navigationItemsCap;

            if (count <= cap)
            {
                for (var index = 0; index < count; index++)
                    AddPage(index);
            }
            else if (currentPageIndex < cap - 3)
            {
                // Near the start: the first pages, an ellipsis, the last page.
                for (var index = 0; index < cap - 2; index++)
                    AddPage(index);

                AddEllipsis();
                AddPage(count - 1);
            }
            else if (currentPageIndex > count - cap + 2)
            {
                // Near the end: the first page, an ellipsis, the last pages.
                AddPage(0);
                AddEllipsis();

                for (var index = count - cap + 2; index < count; index++)
                    AddPage(index);
            }
            else
            {
                // In the middle: the first page, an ellipsis, the current page among its neighbours, an ellipsis, the last page.
                var window = cap - 4;
                var start = currentPageIndex - (window - 1) / 2;

                AddPage(0);
                AddEllipsis();

                for (var index = start; index < start + window; index++)
                    AddPage(index);

                AddEllipsis();
                AddPage(count - 1);
            }

            NavigationItemsChanged?.Invoke();
        }

        private void AddPage(int index)
        {
            NavigationItems.Add(new NavigationItem
            {
                PageIndex = index,
                IsSelected = index == currentPageIndex
            });
        }

        private void AddEllipsis()
        {
            NavigationItems.Add(new NavigationItem { IsEllipsis = true });
        }
        #endregion
    }
}
