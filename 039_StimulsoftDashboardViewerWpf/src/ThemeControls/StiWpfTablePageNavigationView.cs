/*
 * Shows a row of page buttons and ellipsis markers for paging a table, one per column of the
 * template's grid. A page navigator object holds the page count, the current index and the list of
 * navigation items, and this control only forwards those values and draws them. On resize it tells
 * the navigator how many items fit. Whenever the navigator reports that its items changed, every
 * child is removed, the columns are matched to the item count, and a button or ellipsis is put in
 * each column. Clicking a button writes that button's page index back to the navigator.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    [TemplatePart(Name = nameof(PART_PageButtonsGrid), Type = typeof(Grid))]
    class StiWpfTablePageNavigationView : ContentControl
    {
        /// <summary>
        /// Holds all paging state; the event and properties below only forward to it.
        /// </summary>
        private readonly Stimulsoft.Report.Dashboard.Helpers.StiPageNavigator pageNavigator
            = new Stimulsoft.Report.Dashboard.Helpers.StiPageNavigator();

        /// <summary>
        /// Set in OnApplyTemplate and null until then, which is why the redraw handler returns
        /// early when it is missing.
        /// </summary>
        private Grid PART_PageButtonsGrid;

        /// <summary>
        /// Handlers attach straight to the navigator's event, so the navigator raises them, not
        /// this control.
        /// </summary>
        internal event Action CurrentPageIndexChanged
        {
            add
            {
                this.pageNavigator.CurrentPageIndexChanged += value;
            }
            remove
            {
                this.pageNavigator.CurrentPageIndexChanged -= value;
            }
        }

        internal int NumberOfPages
        {
            get
            {
                return pageNavigator.NumberOfPages;
            }
            set
            {
                pageNavigator.NumberOfPages = value;
            }
        }

        internal int CurrentPageIndex
        {
            get
            {
                return pageNavigator.CurrentPageIndex;
            }
            set
            {
                pageNavigator.CurrentPageIndex = value;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // FindName gives null if the template has no grid of that name; redraws are then
            // skipped.
            PART_PageButtonsGrid = Template.FindName(nameof(PART_PageButtonsGrid), this) as Grid;
        }


        #region Private metods
        private void ClearPageControls()
        {
            // Goes backward so that removing a child doesn't shift the indexes still to visit.
            // Each child goes through Remove so that button click handlers are detached.
            for (int i = PART_PageButtonsGrid.Children.Count - 1; i >= 0; i--)
            {
                Remove(PART_PageButtonsGrid.Children[i]);
            }
        }

        /// <summary>
        /// Adds or trims columns at the end until the count equals the slot count, then applies the
        /// same width cap to every column. For example, 7 columns and 5 slots removes indexes 6 and
        /// then 5.
        /// </summary>
        private void EnsureAmountOfColumns(int numberOfSlots, double maxColumnWidth)
        {
            var columnCollection = PART_PageButtonsGrid.ColumnDefinitions;

            int oldColumnCount = columnCollection.Count;
            int newColumnCount = numberOfSlots;

            for (int i = oldColumnCount; i < newColumnCount; i++)
            {
                columnCollection.Add(new ColumnDefinition());
            }

            for (int i = oldColumnCount - 1; i >= newColumnCount; i--)
            {
                columnCollection.RemoveAt(i);
            }

            foreach (var column in columnCollection)
            {
                column.MaxWidth = maxColumnWidth;
            }
        }

        private void AddEllipsisAt(int index)
        {
            var ellipsis = new StiPageNavigationEllipsis();
            
            PART_PageButtonsGrid.Children.Add(ellipsis);
            Grid.SetColumn(ellipsis, index);
        }

        private StiPageNavigationButton AddPageButtonAt(int index)
        {
            var pageButton = new StiPageNavigationButton();
            // Detached again in Remove when the grid is cleared for a redraw.
            pageButton.Click += PageButton_Click;
            
            PART_PageButtonsGrid.Children.Add(pageButton);
            Grid.SetColumn(pageButton, index);

            return pageButton;
        }

        private void Remove(UIElement control)
        {
            var button = control as StiPageNavigationButton;

            if (button != null)
            {
                button.Click -= PageButton_Click;
            }

            PART_PageButtonsGrid.Children.Remove(control);
        }
        #endregion

        #region Event handlers
        private void OnResize(object sender, SizeChangedEventArgs e)
        {
            var newWidth = e.NewSize.Width;
            // Counts how many default-width buttons fit, truncated and never below the navigator's
            // minimum; for example, width 300 gives 300/42 = 7.14, so 7.
            var totalCap = (int)(newWidth / DefaultPageButtonWidth);
         
            pageNavigator.NavigationItemsCap = Math.Max(totalCap, pageNavigator.NavigationItemsMinimum);
        }

        private void PageNavigator_NavigationItemsChanged()
        {
            if (PART_PageButtonsGrid == null)
            {
                return;
            }

            var numberOfSlots = pageNavigator.NavigationItems.Count;
            // If the width left after all slots at default size is under one button width, columns
            // stay uncapped and share the space; otherwise each is held to 42. For example, width
            // 200 and 5 slots leaves -10, so the columns are uncapped, while width 300 and 5 slots
            // leaves 90, so they are capped.
            var totalWidthToSpare = ActualWidth - DefaultPageButtonWidth * numberOfSlots;
            var maxColumnWidth = totalWidthToSpare < DefaultPageButtonWidth ? Double.PositiveInfinity : DefaultPageButtonWidth;

            ClearPageControls();
            EnsureAmountOfColumns(numberOfSlots, maxColumnWidth);

            for (int i = 0; i < numberOfSlots; i++)
            {
                var containedItem = pageNavigator.NavigationItems[i];

                if (containedItem.IsEllipsis)
                {
                    AddEllipsisAt(i);
                }
                else if (containedItem.IsPage)
                {
                    var pageButton = AddPageButtonAt(i);

                    pageButton.PageIndex = containedItem.PageIndex;
                    pageButton.IsSelected = containedItem.IsSelected;
                }
                else
                {
                    // Any navigation item that is neither an ellipsis nor a page stops the redraw
                    // here.
                    throw new NotImplementedException();
                }
            }
        }

        private void PageButton_Click(object sender, EventArgs e)
        {
            var pageButton = (StiPageNavigationButton)sender;

            // Only the navigator is updated here; buttons are rebuilt only when the navigator
            // raises NavigationItemsChanged.
            pageNavigator.CurrentPageIndex = pageButton.PageIndex;
        }
        #endregion Event handlers

        #region static members
        /// <summary>
        /// Used both for the resize capacity and for the column width cap.
        /// </summary>
        public static double DefaultPageButtonWidth { get; } = 42;
        #endregion
        #region constructors
        internal StiWpfTablePageNavigationView()
        {
            SizeChanged += OnResize;
            pageNavigator.NavigationItemsChanged += PageNavigator_NavigationItemsChanged;
            // Called once directly after subscribing; before a template is applied it returns
            // without drawing.
            PageNavigator_NavigationItemsChanged();
        }
        #endregion
    }
}
