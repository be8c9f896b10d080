/*
 * Builds and runs a WPF context menu for one column of a dashboard table element, offering sort
 * directions and value-based filters. CreateItems first resolves the column's meter to a cached
 * DataTable column to learn its type and distinct values, then rebuilds the menu: sort items when
 * the interaction allows sorting, and filter items when it allows filtering. Sort clicks replace
 * the element's UserSorts and raise SortChanged. Filter checkboxes, remove, select-all and
 * condition dialogs change the element's UserFilters list in place and raise FiltersChanged. A
 * filter rule belongs to this column when its Key matches, or when it has no key and its Path
 * matches. Each time the menu opens, check marks are synced again from the current sorts and
 * filters.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Viewer.Wpf.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.Table
{
    public class StiWpfTableElementSortFilterMenu
    {
        #region Fields
        private StiWpfDashboardViewerControl viewer;
        /// <summary>
        /// Cast from the element's DashboardInteraction both in the constructor and again in
        /// CreateMenuItems; the cast expects a StiTableElement whose interaction is a table
        /// interaction, otherwise it throws InvalidCastException.
        /// </summary>
        private Stimulsoft.Dashboard.Interactions.StiTableDashboardInteraction dashboardInteraction;
        private IStiTableElement tableElement;
        /// <summary>
        /// The three sort items act as a radio group, and each click handler writes to all three,
        /// so they are always created together by CreateSortMenuItems.
        /// </summary>
        private StiDbsMenuItem itemSortAsc;
        private StiDbsMenuItem itemSortDesc;
        private StiDbsMenuItem itemSortNone;
        /// <summary>
        /// Stays null until filter items are built; when built, it is enabled only while this
        /// column still has filter rules.
        /// </summary>
        private StiDbsMenuItem itemFilterRemove;
        /// <summary>
        /// ApplyFiltersFromList reads this item's check state, so it must exist before any value
        /// item can be clicked; it is created in the same method as those items.
        /// </summary>
        private StiDbsMenuItem itemFilterSelectAll;
        private StiDbsMenuItem itemCustomFilter;
        #endregion

        #region Events
        /// <summary>
        /// Raised after Sorts has already been replaced, so handlers can read the new sort rules
        /// directly.
        /// </summary>
        public event EventHandler SortChanged;

        /// <summary>
        /// Raised after the shared Filters list has been changed, or after a dialog returned true.
        /// </summary>
        public event EventHandler FiltersChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Picks the ascending label from the column type; a null ColumnType (column not resolved)
        /// gets the numeric wording.
        /// </summary>
        private string LocSortAsc
        {
            get
            {
                if (ColumnType == null || ColumnType.IsNumericType())
                    return Loc.Get("Dashboard", "SortSmallestToLargest");

                else if (ColumnType.IsDateType())
                    return Loc.Get("Dashboard", "SortOldestToNewest");

                else
                    return Loc.Get("Dashboard", "SortAZ");
            }
        }

        /// <summary>
        /// Mirrors LocSortAsc with the descending labels and the same type checks.
        /// </summary>
        private string LocSortDesc
        {
            get
            {
                if (ColumnType == null || ColumnType.IsNumericType())
                    return Loc.Get("Dashboard", "SortLargestToSmallest");

                else if (ColumnType.IsDateType())
                    return Loc.Get("Dashboard", "SortNewestToOldest");

                else
                    return Loc.Get("Dashboard", "SortZA");
            }
        }

        /// <summary>
        /// Handed to the filters dialog windows opened by the custom filter handlers.
        /// </summary>
        protected virtual IStiDesignerBase Designer
        {
            get
            {
                return tableElement.Report.Designer;
            }
        }

        /// <summary>
        /// The element's page as an IStiDashboard, or null if the page is not a dashboard; used to
        /// resolve a meter expression to a data column.
        /// </summary>
        protected virtual IStiQueryObject QueryObject
        {
            get
            {
                return tableElement.Page as IStiDashboard;
            }
        }

        /// <summary>
        /// StiDataSortRuleHelper.SetSortDirection returns a list that the setter stores back on the
        /// element, so sort changes go through this setter.
        /// </summary>
        protected virtual List<StiDataSortRule> Sorts
        {
            get
            {
                return tableElement.UserSorts;
            }
            set
            {
                tableElement.UserSorts = value;
            }
        }

        /// <summary>
        /// Keys of every meter in the table, skipping null meters and null keys; null when
        /// FetchAllMeters returns null. The sort helper receives it with every direction change.
        /// </summary>
        protected virtual List<string> ColumnKeys
        {
            get
            {
                var meters = tableElement.FetchAllMeters();
                if (meters == null)
                    return null;

                return meters.Select(c => c?.Key).Where(c => c != null).ToList();
            }
        }

        /// <summary>
        /// The element's own UserFilters list; handlers add and remove rules on it directly and
        /// never replace it.
        /// </summary>
        protected virtual List<StiDataFilterRule> Filters
        {
            get
            {
                return tableElement.UserFilters;
            }
        }

        protected virtual List<StiDataActionRule> Actions
        {
            get
            {
                return null;
            }
        }

        protected virtual List<StiDataFilterRule> UserFilters
        {
            get
            {
                return (tableElement.Page as IStiDashboard).GetUserFilters(tableElement);
            }
        }

        /// <summary>
        /// Created once in the constructor; CreateItems only clears and refills its items.
        /// </summary>
        public StiDbsContextMenu Menu { get; private set; }

        /// <summary>
        /// Found from the viewer in the constructor and used as Owner for the filter dialogs.
        /// </summary>
        protected Window OwnerWindow { get; set; }

        /// <summary>
        /// This and the following column properties are filled by RetrieveDataColumnItems, and only
        /// as each lookup step succeeds.
        /// </summary>
        protected string ColumnKey { get; set; }

        protected string ColumnPath { get; set; }

        protected Type ColumnType { get; set; }

        protected bool PrimaryKey { get; set; }

        /// <summary>
        /// One entry per distinct non-blank value in comparer order, then at most one empty-string
        /// entry and one null entry at the end.
        /// </summary>
        protected List<StiTableElementSortFilterMenuItem> FilterItems { get; set; }

        /// <summary>
        /// Flag set tested by IsAllowed; every sort and filter item takes its IsEnabled from it.
        /// </summary>
        protected StiDataTransformationRestrictions Restrictions { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Column data must be read before items are built, because the builders read ColumnType
        /// and FilterItems. The handler is removed before it is added, so repeated calls leave
        /// Menu_Opened subscribed only once.
        /// </summary>
        public void CreateItems(List<IStiMeter> meters, int columnIndex)
        {
            RetrieveDataColumnItems(meters, columnIndex);

            Menu.Items.Clear();

            CreateMenuItems();

            Menu.Opened -= Menu_Opened;
            Menu.Opened += Menu_Opened;
        }

        /// <summary>
        /// Reads the interaction again so that its AllowUserSorting and AllowUserFiltering flags
        /// decide which sections appear, sorting first.
        /// </summary>
        protected virtual void CreateMenuItems()
        {
            dashboardInteraction = (Stimulsoft.Dashboard.Interactions.StiTableDashboardInteraction)((StiTableElement)tableElement).DashboardInteraction;

            if (dashboardInteraction.AllowUserSorting)
            {
                CreateSortMenuItems();
            }

            if (dashboardInteraction.AllowUserFiltering)
            {
                CreateFilterMenuItems();
            }
        }

        #region SortMenuItems
        /// <summary>
        /// The call order fixes the menu order: ascending, descending, then no sort.
        /// </summary>
        protected void CreateSortMenuItems()
        {
            CreateSortAscMenuItem();
            CreateSortDescMenuItem();
            CreateNoSortMenuItem();
        }

        private void CreateSortAscMenuItem()
        {
            // StaysOpenOnClick keeps the menu open after a sort choice, so filters can still be
            // set in the same session.
            itemSortAsc = new StiDbsMenuItem
            {
                StaysOpenOnClick = true,
                Header = LocSortAsc,
                IsEnabled = IsAllowed(StiDataTransformationRestrictions.Sorts)
            };

            // Sets the check marks by hand to keep one of the three checked, then stores the
            // rewritten sort list and notifies listeners.
            itemSortAsc.Click += (a, b) =>
            {
                itemSortAsc.IsChecked = true;
                itemSortDesc.IsChecked = false;
                itemSortNone.IsChecked = false;

                Sorts = StiDataSortRuleHelper.SetSortDirection(Sorts, ColumnKeys, ColumnKey, StiDataSortDirection.Ascending);
                SortChanged?.Invoke(this, EventArgs.Empty);
            };

            Menu.Items.Add(itemSortAsc);
        }

        private void CreateSortDescMenuItem()
        {
            itemSortDesc = new StiDbsMenuItem
            {
                StaysOpenOnClick = true,
                Header = LocSortDesc,
                IsEnabled = IsAllowed(StiDataTransformationRestrictions.Sorts)
            };

            // Same pattern as the ascending item, with Descending passed to the helper.
            itemSortDesc.Click += (a, b) =>
            {
                itemSortAsc.IsChecked = false;
                itemSortDesc.IsChecked = true;
                itemSortNone.IsChecked = false;

                Sorts = StiDataSortRuleHelper.SetSortDirection(Sorts, ColumnKeys, ColumnKey, StiDataSortDirection.Descending);
                SortChanged?.Invoke(this, EventArgs.Empty);
            };

            Menu.Items.Add(itemSortDesc);
        }

        private void CreateNoSortMenuItem()
        {
            itemSortNone = new StiDbsMenuItem
            {
                StaysOpenOnClick = true,
                Header = Loc.Get("FormBand", "NoSort"),
                IsEnabled = IsAllowed(StiDataTransformationRestrictions.Sorts)
            };

            // Direction None passes this column's key to the helper with no direction.
            itemSortNone.Click += (a, b) =>
            {
                itemSortAsc.IsChecked = false;
                itemSortDesc.IsChecked = false;
                itemSortNone.IsChecked = true;

                Sorts = StiDataSortRuleHelper.SetSortDirection(Sorts, ColumnKeys, ColumnKey, StiDataSortDirection.None);
                SortChanged?.Invoke(this, EventArgs.Empty);
            };

            Menu.Items.Add(itemSortNone);

            // The separator sits between the sort section and the filter section that
            // CreateMenuItems adds next when filtering is allowed.
            if (dashboardInteraction.AllowUserFiltering)
            {
                // add sort - filter separator
                Menu.Items.Add(new StiDbsSeparator());
            }
        }
        #endregion

        #region FilterMenuItems
        /// <summary>
        /// With no collected values the whole filter section is skipped, including the custom
        /// filter and remove items. Otherwise the order is: type submenu (only if ColumnType is
        /// known), custom filter, remove, separator, select all, then one entry per value.
        /// </summary>
        protected void CreateFilterMenuItems()
        {
            if (FilterItems == null || !FilterItems.Any())
            {
                return;
            }

            if (ColumnType != null)
            {
                if (ColumnType.IsNumericType())
                {
                    CreateNumberFilterMenuItems();
                }
                else if (ColumnType.IsDateType())
                {
                    CreateDateFilterMenuItems();
                }
                else if (ColumnType == typeof(bool))
                {
                    CreateBooleanFilterMenuItems();
                }
                else
                {
                    CreateStringFilterMenuItems();
                }
            }

            CreateCustomFilterMenuItem();

            // remove filter item
            itemFilterRemove = new StiDbsMenuItem
            {
                Header = Loc.Get("FormBand", "RemoveFilter").Replace("&", string.Empty),
                IsEnabled = IsAllowed(StiDataTransformationRestrictions.Filters)
            };
            itemFilterRemove.Click += ItemFilterRemove_Click;
            Menu.Items.Add(itemFilterRemove);

            // separator
            Menu.Items.Add(new StiDbsSeparator());

            // select all filter item
            itemFilterSelectAll = new StiDbsMenuItem
            {
                IsCheckable = true,
                StaysOpenOnClick = true,
                Header = Loc.Get("Dashboard", "SelectAll").Replace("&", string.Empty),
                IsEnabled = IsAllowed(StiDataTransformationRestrictions.Filters)
            };
            itemFilterSelectAll.Click += ItemFilterSelectAll_Click;
            Menu.Items.Add(itemFilterSelectAll);

            // More than 10 values go into a fixed-height scrolling list box set as the menu's
            // ItemsBody; 10 or fewer become plain checkable menu items. Each FilterItem keeps its
            // control in MenuItem (list box) or MenuItem1 (menu item), and SelectAll and the click
            // handlers use this to find value items.
            if (FilterItems.Count() > 10)
            {
                var list = new StiDbsContextMenuListBox
                {
                    MinWidth = 160,
                    MaxWidth = 280,
                    Height = 170
                };

                // BeginInit and EndInit bracket the item additions so the list box is initialized
                // as one batch.
                list.BeginInit();
                // Computed once from the current rules; CheckCondition then uses it to give every
                // value its starting check state.
                var conditionGroupType = GetDataFilterConditionGroupType();
                FilterItems.ForEach(i =>
                {
                    StiDbsContextMenuListBoxItem menuItem = new StiDbsContextMenuListBoxItem
                    {
                        Content = i.DisplayString,
                        Tag = i,
                        IsChecked = CheckCondition(conditionGroupType, i.FilterString),
                        IsEnabled = IsAllowed(StiDataTransformationRestrictions.Filters)
                    };
                    list.Items.Add(menuItem);
                    menuItem.Click += ItemFilterItem_Click;
                    i.MenuItem = menuItem;
                });
                list.EndInit();
                Menu.ItemsBody = list;
            }
            else
            {
                // Same start-state logic as the list box branch, applied to plain menu items.
                var conditionGroupType = GetDataFilterConditionGroupType();
                FilterItems.ForEach(i =>
                {
                    var isChecked = CheckCondition(conditionGroupType, i.FilterString);
                    var menuItemLocal = new StiDbsMenuItem()
                    {
                        StaysOpenOnClick = true,
                        Header = i.DisplayString,
                        IsCheckable = true,
                        Tag = i,
                        IsChecked = isChecked,
                        IsEnabled = IsAllowed(StiDataTransformationRestrictions.Filters)
                    };
                    Menu.Items.Add(menuItemLocal);
                    i.MenuItem1 = menuItemLocal;
                    menuItemLocal.Click += ItemFilterItem_Click;
                });
            }
        }

        /// <summary>
        /// The header's localization key comes from the condition's enum name. "..." is added
        /// unless the condition is IsEmpty or IsNotEmpty. The condition goes in Tag for
        /// ItemCustomConditionFilter_Click to read.
        /// </summary>
        private void CreateCustomConditionFilterMenuItem(StiDbsMenuItem menu, StiDataFilterCondition condition)
        {
            StiDbsMenuItem menuItem = new StiDbsMenuItem
            {
                Header = Loc.Get("PropertyEnum", $"StiFilterCondition{condition}") + (condition == StiDataFilterCondition.IsEmpty || condition == StiDataFilterCondition.IsNotEmpty ? string.Empty : "..."),
                Tag = condition
            };
            menuItem.Click += ItemCustomConditionFilter_Click;
            menu.Items.Add(menuItem);
        }

        /// <summary>
        /// The eight numeric conditions are added in pairs with a separator after each pair:
        /// separators follow items 2, 4, 6 and 8, and the last one is then removed, leaving three.
        /// </summary>
        private void CreateNumberFilterMenuItems()
        {
            StiDbsMenuItem menu = new StiDbsMenuItem
            {
                Header = Loc.Get("Dashboard", "NumberFilters") + "...",
                IsEnabled = IsAllowed(StiDataTransformationRestrictions.Filters)
            };
            Menu.Items.Add(menu);

            var conditions = new StiDataFilterCondition[]
            {
                StiDataFilterCondition.EqualTo,
                StiDataFilterCondition.NotEqualTo,
                StiDataFilterCondition.GreaterThan,
                StiDataFilterCondition.GreaterThanOrEqualTo,
                StiDataFilterCondition.LessThan,
                StiDataFilterCondition.LessThanOrEqualTo,
                StiDataFilterCondition.Between,
                StiDataFilterCondition.NotBetween
            };

            // add separator item
            int separatorCounter = 0;
            foreach (var condition in conditions)
            {
                CreateCustomConditionFilterMenuItem(menu, condition);
                separatorCounter++;

                if (separatorCounter == 2)
                {
                    separatorCounter = 0;
                    menu.Items.Add(new StiDbsSeparator());
                }
            }

            // Drops the separator left after the final pair; with an even number of conditions one
            // is always there.
            if (menu.Items[menu.Items.Count - 1] is StiDbsSeparator)
            {
                menu.Items.RemoveAt(menu.Items.Count - 1);
            }
        }

        /// <summary>
        /// Same eight conditions and pairing as the number submenu, under the date header.
        /// </summary>
        private void CreateDateFilterMenuItems()
        {
            StiDbsMenuItem menu = new StiDbsMenuItem
            {
                Header = Loc.Get("Dashboard", "DateFilters") + "...",
                IsEnabled = IsAllowed(StiDataTransformationRestrictions.Filters)
            };
            Menu.Items.Add(menu);

            var conditions = new StiDataFilterCondition[]
            {
                StiDataFilterCondition.EqualTo,
                StiDataFilterCondition.NotEqualTo,
                StiDataFilterCondition.GreaterThan,
                StiDataFilterCondition.GreaterThanOrEqualTo,
                StiDataFilterCondition.LessThan,
                StiDataFilterCondition.LessThanOrEqualTo,
                StiDataFilterCondition.Between,
                StiDataFilterCondition.NotBetween
            };

            // add separator item
            int separatorCounter = 0;
            foreach (var condition in conditions)
            {
                CreateCustomConditionFilterMenuItem(menu, condition);
                separatorCounter++;

                if (separatorCounter == 2)
                {
                    separatorCounter = 0;
                    menu.Items.Add(new StiDbsSeparator());
                }
            }

            if (menu.Items[menu.Items.Count - 1] is StiDbsSeparator)
            {
                menu.Items.RemoveAt(menu.Items.Count - 1);
            }
        }

        /// <summary>
        /// Only equality and inequality apply to booleans, so there are two items and no
        /// separators.
        /// </summary>
        private void CreateBooleanFilterMenuItems()
        {
            StiDbsMenuItem menu = new StiDbsMenuItem
            {
                Header = Loc.Get("Dashboard", "BooleanFilters") + "...",
                IsEnabled = IsAllowed(StiDataTransformationRestrictions.Filters)
            };
            Menu.Items.Add(menu);

            var conditions = new StiDataFilterCondition[]
            {
                StiDataFilterCondition.EqualTo,
                StiDataFilterCondition.NotEqualTo
            };

            foreach (var condition in conditions)
            {
                CreateCustomConditionFilterMenuItem(menu, condition);
            }
        }

        /// <summary>
        /// Ten text conditions in five pairs; after the trailing separator is removed, four
        /// separators remain.
        /// </summary>
        private void CreateStringFilterMenuItems()
        {
            StiDbsMenuItem menu = new StiDbsMenuItem
            {
                Header = Loc.Get("Dashboard", "StringFilters"),
                IsEnabled = IsAllowed(StiDataTransformationRestrictions.Filters)
            };
            Menu.Items.Add(menu);

            var conditions = new StiDataFilterCondition[]
            {
                StiDataFilterCondition.EqualTo,
                StiDataFilterCondition.NotEqualTo,
                StiDataFilterCondition.Contains,
                StiDataFilterCondition.BeginsWith,
                StiDataFilterCondition.EndsWith,
                StiDataFilterCondition.NotContains,
                StiDataFilterCondition.IsEmpty,
                StiDataFilterCondition.IsNotEmpty,
                StiDataFilterCondition.IsNull,
                StiDataFilterCondition.IsNotNull
            };

            // add separator item
            int separatorCounter = 0;
            foreach (var condition in conditions)
            {
                CreateCustomConditionFilterMenuItem(menu, condition);
                separatorCounter++;

                if (separatorCounter == 2)
                {
                    separatorCounter = 0;
                    menu.Items.Add(new StiDbsSeparator());
                }
            }

            if (menu.Items[menu.Items.Count - 1] is StiDbsSeparator)
            {
                menu.Items.RemoveAt(menu.Items.Count - 1);
            }
        }

        /// <summary>
        /// Opens the general filters dialog without a preset condition; see ItemCustomFilter_Click.
        /// </summary>
        private void CreateCustomFilterMenuItem()
        {
            itemCustomFilter = new StiDbsMenuItem
            {
                Header = Loc.Get("Dashboard", "CustomFilter").Replace("&", string.Empty),
                IsEnabled = IsAllowed(StiDataTransformationRestrictions.Filters)
            };
            itemCustomFilter.Click += ItemCustomFilter_Click;
            Menu.Items.Add(itemCustomFilter);
        }
        #endregion

        /// <summary>
        /// Each step returns early when a lookup fails: index past the end, null meter, expression
        /// that is not a data column, no cached table, or column name not in the table. Properties
        /// assigned before the failing step keep their new values, and the rest keep whatever an
        /// earlier call set.
        /// </summary>
        private void RetrieveDataColumnItems(List<IStiMeter> meters, int columnIndex)
        {
            if (columnIndex >= meters.Count || meters[columnIndex] == null)
            {
                return;
            }

            ColumnKey = meters[columnIndex].Key;

            // The meter expression is resolved through the dashboard query object; the "as" cast
            // gives null for anything but a StiDataColumn.
            var dataColumn = StiDataExpressionHelper.GetDataColumnFromExpression(QueryObject, meters[columnIndex].Expression) as StiDataColumn;
            if (dataColumn == null)
            {
                return;
            }

            // Values come only from StiDataPicker's cache for the data source; this method does
            // not load data.
            var dataColumnTable = StiDataPicker.GetFromCache(dataColumn.DataSource);
            if (dataColumnTable == null)
            {
                return;
            }

            // The cached table names its columns "Source.Column", so this path is both the lookup
            // name and the Path stored on filter rules.
            ColumnPath = dataColumn.DataSource.Name + "." + dataColumn.Name;
            var dataColumnIndex = dataColumnTable.Columns.IndexOf(ColumnPath);
            if (dataColumnIndex == -1)
            {
                return;
            }

            ColumnType = dataColumnTable.Columns[dataColumnIndex].DataType;
            // True when this DataColumn is one of the cached table's primary key columns.
            PrimaryKey = dataColumnTable.PrimaryKey.Any(c => c == dataColumnTable.Columns[dataColumnIndex]);

            var comparer = new StiDataFilterComparer();
            // Distinct (date-aware), then only filterable types are kept, then the values are
            // ordered with StiDataFilterComparer.
            var items = Distinct(dataColumnTable.AsEnumerable()
                .Select(r => r[dataColumnIndex]))
                .Where(IsValueCanBeFiltered)
                .OrderBy(c => c, comparer)
                .ToList();

            // ToString is used to test blankness for every type, so whitespace-only strings count
            // as empty. Example: sorted values a, "", null, b give items a, b, then one empty
            // entry, then one null entry.
            var filterItems = items
                .Where(i => i != null && i != DBNull.Value && !string.IsNullOrWhiteSpace(i.ToString()))
                .Select(i => new StiTableElementSortFilterMenuItem(i, ColumnType))
                .ToList();

            var isEmpty = items.Any(i => i != null && i != DBNull.Value && string.IsNullOrWhiteSpace(i.ToString()));
            if (isEmpty)
            {
                filterItems.Add(new StiTableElementSortFilterMenuItem(string.Empty, ColumnType));
            }

            var isNull = items.Any(i => i == null || i == DBNull.Value);
            if (isNull)
            {
                filterItems.Add(new StiTableElementSortFilterMenuItem(null, ColumnType));
            }

            FilterItems = filterItems;
        }

        /// <summary>
        /// Null and DBNull pass so that a null filter entry can be created; values that are not
        /// numeric, date, string or bool are dropped from the list.
        /// </summary>
        private bool IsValueCanBeFiltered(object value)
        {
            if (value == null || value == DBNull.Value)
                return true;

            Type type = value.GetType();

            return
                type.IsNumericType() ||
                type.IsDateType() ||
                type == typeof(string) ||
                type == typeof(bool);
        }

        /// <summary>
        /// Gives a value its starting check state from this column's rules. In the Equals group a
        /// value is checked when a rule names it (IsNull for null, IsEmpty for empty, equal Value
        /// otherwise). In the NotEquals group it is checked unless a rule excludes it. All and
        /// Unknown give false; with no rules, Menu_Opened then checks everything through
        /// SelectAll(true).
        /// </summary>
        private bool CheckCondition(StiDataFilterConditionGroupType groupType, string value)
        {
            var filters = Filters.Where(r => r.Key == ColumnKey || (r.Key == null && r.Path == ColumnPath));

            if (groupType == StiDataFilterConditionGroupType.Equals)
            {
                if (value == null)
                {
                    return filters.Any(r => r.Condition == StiDataFilterCondition.IsNull);
                }
                else if (value == string.Empty)
                {
                    return filters.Any(r => r.Condition == StiDataFilterCondition.IsEmpty);
                }
                else
                {
                    // Compares the rule's Value with the item's FilterString as strings, e.g. rule
                    // EqualTo "5" checks only the item whose FilterString is "5".
                    return filters.Any(r => r.Value == value);
                }
            }
            else if (groupType == StiDataFilterConditionGroupType.NotEquals)
            {
                if (value == null)
                {
                    return filters.All(r => r.Condition != StiDataFilterCondition.IsNotNull);
                }
                else if (value == string.Empty)
                {
                    return filters.All(r => r.Condition != StiDataFilterCondition.IsNotEmpty);
                }
                else
                {
                    // Example: one rule NotEqualTo "x" leaves item "x" unchecked and every other
                    // value checked.
                    return filters.All(r => r.Value != value);
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only the first item decides the branch. If it is a DateTime, every value is converted,
        /// values that give no date are dropped, and times are cut to the date, so 9:00 and 17:00
        /// on one day become one entry. Otherwise default object equality removes duplicates.
        /// </summary>
        private IEnumerable<object> Distinct(IEnumerable<object> items)
        {
            object firstItem = items.FirstOrDefault();

            if (firstItem is DateTime)
            {
                return items.Select(i => StiValueHelper.TryToNullableDateTime(i))
                    .Where(d => d.HasValue)
                    .Cast<DateTime>()
                    .GroupBy(x => x.Date)
                    .Select(x => x.Key)
                    .Cast<object>()
                    .Distinct();
            }

            return items.Distinct();
        }

        /// <summary>
        /// Classifies this column's rules so the value checkboxes can be rebuilt from them.
        /// Example: EqualTo "a" with IsNull gives Equals; EqualTo "a" with NotEqualTo "b" gives
        /// Unknown.
        /// </summary>
        private StiDataFilterConditionGroupType GetDataFilterConditionGroupType()
        {
            IEnumerable<StiDataFilterRule> selectedFilters = Filters
                .Where(r => r.Key == ColumnKey || (r.Key == null && r.Path == ColumnPath));

            // Checked first because All() over an empty set is true, which would otherwise report
            // Equals.
            if (!selectedFilters.Any())
            {
                return StiDataFilterConditionGroupType.All;
            }

            if (selectedFilters.All(r => r.Condition == StiDataFilterCondition.EqualTo ||
                r.Condition == StiDataFilterCondition.IsEmpty || r.Condition == StiDataFilterCondition.IsNull))
            {
                return StiDataFilterConditionGroupType.Equals;
            }
            else if (selectedFilters.All(r => r.Condition == StiDataFilterCondition.NotEqualTo ||
                r.Condition == StiDataFilterCondition.IsNotEmpty || r.Condition == StiDataFilterCondition.IsNotNull))
            {
                return StiDataFilterConditionGroupType.NotEquals;
            }
            else
            {
                return StiDataFilterConditionGroupType.Unknown;
            }
        }

        /// <summary>
        /// Rebuilds this column's rules from the checkboxes. All of the column's existing rules are
        /// removed first, including ones added by the condition dialogs. Select all then means no
        /// rule, and nothing checked means one IsAlwaysFalse rule.
        /// </summary>
        private void ApplyFiltersFromList()
        {
            Filters.RemoveAll(r => r.Key == ColumnKey || (r.Key == null && r.Path == ColumnPath));

            if (itemFilterSelectAll.IsChecked)
            {
                return;
            }

            var count = FilterItems.Count(i => i.IsCheckedMenuItem);

            if (count == 0)
            {
                Filters.Add(new StiDataFilterRule(ColumnKey, ColumnPath, StiDataFilterCondition.IsAlwaysFalse));
                return;
            }

            // Uses the shorter rule list. With 10 values, 3 checked gives 3 ≤ 5, so there are
            // three EqualTo rules; 7 checked gives 7 > 5, so there are three NotEqualTo rules for
            // the unchecked values. With 5 values the limit is 5 / 2 = 2 under integer division.
            var conditionGroupType = count <= FilterItems.Count / 2 ? StiDataFilterConditionGroupType.Equals : StiDataFilterConditionGroupType.NotEquals;

            FilterItems.ForEach(i =>
            {
                if (conditionGroupType == StiDataFilterConditionGroupType.Equals && i.IsCheckedMenuItem)
                {
                    // Null and empty entries map to IsNull and IsEmpty, since they cannot be
                    // matched by value; the NotEquals branch below uses IsNotNull and IsNotEmpty
                    // the same way.
                    if (i.FilterString == null)
                    {
                        Filters.Add(new StiDataFilterRule(ColumnKey, ColumnPath, StiDataFilterCondition.IsNull));
                    }
                    else if (i.FilterString == string.Empty)
                    {
                        Filters.Add(new StiDataFilterRule(ColumnKey, ColumnPath, StiDataFilterCondition.IsEmpty));
                    }
                    else
                    {
                        Filters.Add(new StiDataFilterRule(ColumnKey, ColumnPath, StiDataFilterCondition.EqualTo, i.FilterString));
                    }
                }
                else if (conditionGroupType == StiDataFilterConditionGroupType.NotEquals && !i.IsCheckedMenuItem)
                {
                    if (i.FilterString == null)
                    {
                        Filters.Add(new StiDataFilterRule(ColumnKey, ColumnPath, StiDataFilterCondition.IsNotNull));
                    }
                    else if (i.FilterString == string.Empty)
                    {
                        Filters.Add(new StiDataFilterRule(ColumnKey, ColumnPath, StiDataFilterCondition.IsNotEmpty));
                    }
                    else
                    {
                        Filters.Add(new StiDataFilterRule(ColumnKey, ColumnPath, StiDataFilterCondition.NotEqualTo, i.FilterString));
                    }
                }
            });
        }

        /// <summary>
        /// Checking everything disables the remove item, and unchecking everything enables it. Only
        /// FilterItems that have a control attached are changed.
        /// </summary>
        private void SelectAll(bool value)
        {
            if (itemFilterRemove != null)
                itemFilterRemove.IsEnabled = !value;

            if (itemFilterSelectAll != null)
                itemFilterSelectAll.IsChecked = value;

            FilterItems?.Where(i => i.MenuItem != null || i.MenuItem1 != null).ToList().ForEach(i => i.IsCheckedMenuItem = value);
        }

        /// <summary>
        /// Blank and null entries are left out, so only real values are passed to the filter
        /// dialogs.
        /// </summary>
        protected List<string> GetFilterStringItems()
        {
            return FilterItems.Select(i => i.FilterString).Where(i => !string.IsNullOrWhiteSpace(i)).ToList();
        }

        /// <summary>
        /// A restriction is blocked only when all of its bits are set in Restrictions; for example,
        /// Restrictions holding the Sorts flag disables the sort items and leaves the filter items
        /// enabled.
        /// </summary>
        protected bool IsAllowed(StiDataTransformationRestrictions restriction)
        {
            return !((Restrictions & restriction) == restriction);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// SelectAll(true) checks the select-all item, so ApplyFiltersFromList removes the column's
        /// rules and returns before adding any, leaving the column unfiltered. Handled stops the
        /// click from routing further.
        /// </summary>
        private void ItemFilterRemove_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            SelectAll(true);
            ApplyFiltersFromList();

            FiltersChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The checkable item has already toggled itself, so its new state is pushed to every
        /// value; unchecking it leads to one IsAlwaysFalse rule.
        /// </summary>
        private void ItemFilterSelectAll_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            SelectAll(itemFilterSelectAll.IsChecked);
            ApplyFiltersFromList();

            FiltersChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Select all is checked only when every value item is checked. The rules are rebuilt, and
        /// the remove item follows whether any rule is left for this column.
        /// </summary>
        private void ItemFilterItem_Click(object sender, EventArgs e)
        {
            itemFilterSelectAll.IsChecked = FilterItems.Where(i => i.MenuItem != null || i.MenuItem1 != null).All(i => i.IsCheckedMenuItem);

            ApplyFiltersFromList();
            itemFilterRemove.IsEnabled = Filters.Any(r => r.Key == ColumnKey || (r.Key == null && r.Path == ColumnPath));

            FiltersChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The dialog is given the same Filters list object the element holds. ShowDialog returns
        /// bool?, and only true updates the remove item and raises FiltersChanged.
        /// </summary>
        private void ItemCustomFilter_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var list = GetFilterStringItems();

            var window = new StiWpfTableElementFiltersWindow(Designer, Filters, ColumnKey, ColumnPath, ColumnType, list)
            {
                Owner = OwnerWindow
            };
            var result = window.ShowDialog();

            if (result == true)
            {
                itemFilterRemove.IsEnabled = Filters.Any(r => r.Key == ColumnKey || (r.Key == null && r.Path == ColumnPath));

                FiltersChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// IsEmpty, IsNotEmpty, IsNull and IsNotNull need no value, so they are applied at once:
        /// every rule for this column is replaced by this single rule at the front of the list.
        /// Other conditions open the dialog preset to the chosen condition.
        /// </summary>
        private void ItemCustomConditionFilter_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var list = GetFilterStringItems();

            var menuItem = (StiDbsMenuItem)sender;
            StiDataFilterCondition condition = (StiDataFilterCondition)menuItem.Tag;

            if (condition == StiDataFilterCondition.IsEmpty ||
                condition == StiDataFilterCondition.IsNotEmpty ||
                condition == StiDataFilterCondition.IsNull ||
                condition == StiDataFilterCondition.IsNotNull)
            {
                var rule = new StiDataFilterRule(ColumnKey, ColumnPath, condition);
                Filters.RemoveAll(r => r.Key == ColumnKey || (r.Key == null && r.Path == ColumnPath));
                Filters.Insert(0, rule);

                FiltersChanged?.Invoke(this, EventArgs.Empty);
                return;
            }

            var window = new StiWpfTableElementFiltersWindow(Designer, Filters, ColumnKey, ColumnPath, ColumnType, list, condition)
            {
                Owner = OwnerWindow
            };
            var result = window.ShowDialog();

            if (result == true)
            {
                FiltersChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The sort items are all created together, so checking itemSortAsc covers all three. When
        /// the column has rules, the value check states from build time are kept and only select
        /// all is synced to them; without rules, every value is checked.
        /// </summary>
        private void Menu_Opened(object sender, RoutedEventArgs e)
        {
            if (itemSortAsc != null)
            {
                var dir = StiDataSortRuleHelper.GetSortDirection(Sorts, ColumnKey);

                itemSortAsc.IsChecked = dir == StiDataSortDirection.Ascending;
                itemSortDesc.IsChecked = dir == StiDataSortDirection.Descending;
                itemSortNone.IsChecked = dir == StiDataSortDirection.None;
            }

            if (Filters.Any(r => r.Key == ColumnKey || (r.Key == null && r.Path == ColumnPath)))
            {
                if (itemFilterSelectAll != null && FilterItems != null)
                    itemFilterSelectAll.IsChecked = FilterItems.Where(i => i.MenuItem != null || i.MenuItem1 != null).All(i => i.IsCheckedMenuItem);
                return;
            }

            SelectAll(true);
        }

        /// <summary>
        /// Places the popup 5 scaled units left of the target and 5 units above its bottom edge.
        /// With a factor of 1.5 the offset is (-7.5, height - 7.5).
        /// </summary>
        private CustomPopupPlacement[] Menu_CustomPopupPlacementCallback(Size popupSize, Size targetSize, Point offset)
        {
            // Popup position near element (top-left)
            var point = new Point(-5 * StiScaleUI.Factor, targetSize.Height - 5 * StiScaleUI.Factor);

            return new[]
            {
                new CustomPopupPlacement(point, PopupPrimaryAxis.Horizontal)
            };
        }
        #endregion

        /// <summary>
        /// Sets up the menu shell only; CreateItems must be called to add items. StaysOpen false
        /// closes the popup when the user clicks elsewhere, and the theme is loaded for the given
        /// element.
        /// </summary>
        public StiWpfTableElementSortFilterMenu(StiWpfDashboardViewerControl viewer, IStiTableElement tableElement, StiDataTransformationRestrictions restrictions = StiDataTransformationRestrictions.None)
        {
            this.viewer = viewer;
            this.tableElement = tableElement;
            dashboardInteraction = (Stimulsoft.Dashboard.Interactions.StiTableDashboardInteraction)((StiTableElement)tableElement).DashboardInteraction;
            OwnerWindow = StiWpfDashboardViewerHelper.FindWindowViewer(viewer);
            Restrictions = restrictions;

            this.Menu = new StiDbsContextMenu
            {
                StaysOpen = false,
            };
            this.Menu.CustomPopupPlacementCallback = Menu_CustomPopupPlacementCallback;
            StiWpfThemeControlsHelper.LoadElementActionsTheme(this.Menu, tableElement);
        }
    }
}
