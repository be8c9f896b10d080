/*
 * Builds the sort and filter context menu for one column of a dashboard table element and turns
 * the user's clicks into sort and filter rules on that element. CreateItems first reads the
 * clicked column's distinct values from the cached data table, which sets ColumnKey, ColumnPath,
 * ColumnType and FilterItems. Only then does it rebuild the menu, because the item builders depend
 * on that state. Clicks rewrite the element's sort list or edit its filter list in place, then
 * raise SortChanged or FiltersChanged. A filter rule belongs to the current column when its key
 * matches, or when it has no key and its path matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Design.Dashboard.Actions;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Controls.Menu;

namespace Stimulsoft.Report.Design.Dashboard.Table
{
    public class StiTableElementSortFilterMenu
    {
        #region Fields
        /// <summary>
        /// The sort items are kept in fields because each sort click handler and the Opening
        /// handler set the check marks of all three together.
        /// </summary>
        private StiContextMenuItem itemSortAsc;
        private StiContextMenuItem itemSortDesc;
        private StiContextMenuItem itemSortNone;
        private StiContextMenuItem itemFilterRemove;
        /// <summary>
        /// Its check state decides in ApplyFiltersFromList whether any value rules are written at
        /// all.
        /// </summary>
        private StiContextMenuItem itemFilterSelectAll;
        private StiContextMenuItem itemCustomFilter;
        /// <summary>
        /// Created with every set of filter items but added to the menu only when there are more
        /// than ten values, so the value items then live inside its scrolling list.
        /// </summary>
        private StiCheckedListContextMenuItem itemFiltersList;
        #endregion

        #region Properties
        private string LocSortAsc
        {
            // A null ColumnType, meaning the column was never resolved, falls back to the numeric
            // wording.
            get
            {
                if (ColumnType == null || ColumnType.IsNumericType())
                    return Loc.Get("Dashboard", "SortSmallestToLargest");
                if (ColumnType.IsDateType())
                    return Loc.Get("Dashboard", "SortOldestToNewest");

                return Loc.Get("Dashboard", "SortAZ");
            }
        }

        private string LocSortDesc
        {
            get
            {
                if (ColumnType == null || ColumnType.IsNumericType())
                    return Loc.Get("Dashboard", "SortLargestToSmallest");

                if (ColumnType.IsDateType())
                    return Loc.Get("Dashboard", "SortNewestToOldest");

                return Loc.Get("Dashboard", "SortZA");
            }
        }

        /// <summary>
        /// The remaining properties are virtual, so a subclass can point the same menu logic at
        /// another element's sort, filter and key lists.
        /// </summary>
        protected virtual IStiDesignerBase Designer => TableElement.Report.Designer;

        /// <summary>
        /// Null when the element's page is not a dashboard.
        /// </summary>
        protected virtual IStiQueryObject QueryObject => TableElement.Page as IStiDashboard;

        protected virtual List<StiDataSortRule> Sorts
        {
            // The setter replaces the element's whole sort list with the list returned by
            // SetSortDirection.
            get => TableElement.UserSorts;
            set => TableElement.UserSorts = value;
        }

        protected virtual List<string> ColumnKeys
        {
            // Keys of every meter on the element with null meters and null keys dropped. They go
            // to SetSortDirection alongside the clicked column's key.
            get
            {
                var element = TableElement;
                if (element == null)
                    return null;

                var meters = element.FetchAllMeters();
                if (meters == null)
                    return null;

                return meters.Select(k => k?.Key).Where(c => c != null).ToList();
            }
        }

        /// <summary>
        /// This is the element's own list, so RemoveAll, Add and Insert below change the element's
        /// filters directly.
        /// </summary>
        protected virtual List<StiDataFilterRule> Filters => TableElement?.UserFilters;

        protected virtual List<StiDataActionRule> Actions => null;

        /// <summary>
        /// Null when there is no element or its page is not a dashboard.
        /// </summary>
        protected virtual List<StiDataFilterRule> UserFilters => (TableElement?.Page as IStiDashboard)?.GetUserFilters(TableElement);

        public IStiTableElement TableElement { get; set; }

        protected ContextMenuStrip Menu { get; set; }

        protected Form ParentForm { get; set; }

        /// <summary>
        /// Set from the clicked meter and compared with each filter rule's Key.
        /// </summary>
        protected string ColumnKey { get; set; }

        /// <summary>
        /// Built as data source name, a dot and column name, so a column Country in Orders gives
        /// "Orders.Country". It is also the column name looked up in the cached table.
        /// </summary>
        protected string ColumnPath { get; set; }

        /// <summary>
        /// Stays null if the column was never found in the cached table. In that case no typed
        /// filter submenu is built.
        /// </summary>
        protected Type ColumnType { get; set; }

        protected bool PrimaryKey { get; set; }

        /// <summary>
        /// Ordered distinct values of the column, then one empty-string entry and one null entry
        /// when such values occur. Null when the column or its cached table cannot be found.
        /// </summary>
        protected List<StiTableElementSortFilterMenuItem> FilterItems { get; set; }

        protected StiDataTransformationRestrictions Restrictions { get; set; }
        #endregion

        #region Events
        public event EventHandler SortChanged;

        public event EventHandler FiltersChanged;
        #endregion

        #region Methods
        /// <summary>
        /// An index of -1 means no column, so column is null and allowInteractive stays true
        /// because null is not a sparklines column. Sparklines columns get no sort or filter items.
        /// When the element has no table interaction, sorting and filtering are both treated as
        /// allowed.
        /// </summary>
        public void CreateItems(List<IStiMeter> meters, int columnIndex, IStiTableElement element)
        {
            var tableInteraction = (element as IStiElementInteraction)?.DashboardInteraction as IStiTableDashboardInteraction;
            var column = columnIndex != -1 ? meters[columnIndex] : null;
            var allowInteractive = !(column is IStiSparklinesColumn);

            if (tableInteraction == null || tableInteraction.AllowUserFiltering || tableInteraction.AllowUserSorting)
                RetrieveDataColumnItems(meters, columnIndex);

            // Clearing first drops the items from any earlier build before the new ones are added.
            this.Menu.Items.Clear();
            CreateMenuItems(element, allowInteractive);

            // The check marks are recomputed each time the menu opens, so they follow sort and
            // filter changes made since the items were built.
            this.Menu.Opening += (a, b) =>
            {
                this.itemFiltersList?.CalculateSize();

                #region Sort
                // Uses the same condition under which CreateMenuItems built the sort items, so the
                // three sort fields are set here.
                if ((tableInteraction == null || tableInteraction.AllowUserSorting) && allowInteractive)
                {
                    var direction = StiDataSortRuleHelper.GetSortDirection(Sorts, ColumnKey);
                    this.itemSortAsc.Checked = direction == StiDataSortDirection.Ascending;
                    this.itemSortDesc.Checked = direction == StiDataSortDirection.Descending;
                    this.itemSortNone.Checked = direction == StiDataSortDirection.None;
                }
                #endregion

                #region Filter
                if ((tableInteraction == null || tableInteraction.AllowUserFiltering) && allowInteractive)
                {
                    // Null when no filter items were built because the column had no values.
                    if (this.itemFilterSelectAll != null)
                    {
                        // When the column has rules, Select all shows whether every value item is
                        // checked. With no rules, SelectAll(true) checks everything and disables
                        // Remove filter.
                        if (Filters.Any(r => r.Key == this.ColumnKey || (r.Key == null && r.Path == this.ColumnPath)))
                            this.itemFilterSelectAll.Checked = this.FilterItems.Where(i => i.MenuItem != null).All(i => i.MenuItem.Checked);
                        else
                            SelectAll(true);
                    }
                }
                #endregion
            };
        }

        /// <summary>
        /// Adds nothing for non-interactive columns. Otherwise it adds sort items and then filter
        /// items, each gated by the interaction settings.
        /// </summary>
        protected virtual void CreateMenuItems(IStiTableElement element, bool allowInteractive)
        {
            if (!allowInteractive)
                return;
            
            var tableInteraction = (element as IStiElementInteraction)?.DashboardInteraction as IStiTableDashboardInteraction;
            if (tableInteraction == null || tableInteraction.AllowUserSorting)
                CreateSortMenuItems();

            if (tableInteraction == null || tableInteraction.AllowUserFiltering)
                CreateFilterMenuItems();
        }

        /// <summary>
        /// Tells inplace listeners that the table element changed after a sort click.
        /// </summary>
        private void InvokeInplaceEvents()
        {
            StiInplaceEvents.InvokeChanged(TableElement as StiComponent);
        }

        #region SortItemsIT
        /// <summary>
        /// All three items are built together because each click handler writes the Checked state
        /// of all three fields.
        /// </summary>
        protected void CreateSortMenuItems()
        {
            CreateSortAscMenuItem();
            CreateSortDescMenuItem();
            CreateNoSortMenuItem();
        }

        private void CreateSortAscMenuItem()
        {
            itemSortAsc = new StiContextMenuItem
            {
                Text = LocSortAsc,
                Enabled = IsAllowed(StiDataTransformationRestrictions.Sorts)
            };
            // Sets the marks directly, stores the new sort list and then notifies listeners. The
            // Descending and None handlers below follow the same order.
            itemSortAsc.Click += (a, b) =>
            {
                itemSortAsc.Checked = true;
                itemSortDesc.Checked = false;
                itemSortNone.Checked = false;
                Sorts = StiDataSortRuleHelper.SetSortDirection(Sorts, ColumnKeys, ColumnKey, StiDataSortDirection.Ascending);
                SortChanged?.Invoke(this, EventArgs.Empty);
                InvokeInplaceEvents();
            };
            this.Menu.Items.Add(itemSortAsc);
        }

        private void CreateSortDescMenuItem()
        {
            itemSortDesc = new StiContextMenuItem
            {
                Text = LocSortDesc,
                Enabled = IsAllowed(StiDataTransformationRestrictions.Sorts)
            };
            itemSortDesc.Click += (a, b) =>
            {
                itemSortAsc.Checked = false;
                itemSortDesc.Checked = true;
                itemSortNone.Checked = false;
                Sorts = StiDataSortRuleHelper.SetSortDirection(Sorts, ColumnKeys, ColumnKey, StiDataSortDirection.Descending);
                SortChanged?.Invoke(this, EventArgs.Empty);
                InvokeInplaceEvents();
            };
            this.Menu.Items.Add(itemSortDesc);
        }

        private void CreateNoSortMenuItem()
        {
            itemSortNone = new StiContextMenuItem
            {
                Text = Loc.Get("FormBand", "NoSort"),
                Enabled = IsAllowed(StiDataTransformationRestrictions.Sorts)
            };
            itemSortNone.Click += (a, b) =>
            {
                itemSortAsc.Checked = false;
                itemSortDesc.Checked = false;
                itemSortNone.Checked = true;
                Sorts = StiDataSortRuleHelper.SetSortDirection(Sorts, ColumnKeys, ColumnKey, StiDataSortDirection.None);
                SortChanged?.Invoke(this, EventArgs.Empty);
                InvokeInplaceEvents();
            };
            this.Menu.Items.Add(itemSortNone);
        }
        #endregion

        #region FilterItemsIT
        /// <summary>
        /// Adds the filter part of the menu in this order. A separator comes first when sort items
        /// exist. Then come the typed condition submenu, Custom filter, Remove filter, a separator
        /// and Select all. Last come the value items, placed inline or in the scrolling list.
        /// </summary>
        protected void CreateFilterMenuItems()
        {
            // With no values nothing is added, not even Custom filter.
            if (this.FilterItems == null || !this.FilterItems.Any())
                return;

            if (this.Menu.Items.Count > 0)
                this.Menu.Items.Add(new StiSeparatorContextMenuItem());

            // Eleven or more values go into the scrolling checked list, and ten or fewer are added
            // to the menu directly.
            var isScrollable = this.FilterItems.Count() > 10;
            this.itemFiltersList = new StiCheckedListContextMenuItem
            {
                Enabled = IsAllowed(StiDataTransformationRestrictions.Filters)
            };

            // Only the first matching type gets a condition submenu. A type matching none of the
            // four checks gets only Custom filter.
            if (ColumnType != null)
            {
                if (ColumnType.IsNumericType())
                    CreateNumberFilterMenuItems();

                else if (ColumnType.IsDateType())
                    CreateDateFilterMenuItems();

                else if (ColumnType.IsBooleanType())
                    CreateBooleanFilterMenuItems();

                else if (ColumnType.IsStringType())
                    CreateStringFilterMenuItems();
            }

            CreateCustomFilterMenuItem();

            this.itemFilterRemove = new StiContextMenuItem
            {
                Text = Loc.Get("FormBand", "RemoveFilter"),
                Enabled = IsAllowed(StiDataTransformationRestrictions.Filters)
            };
            this.itemFilterRemove.Click += ItemFilterRemove_Click;
            this.Menu.Items.Add(this.itemFilterRemove);

            this.Menu.Items.Add(new StiSeparatorContextMenuItem());

            this.itemFilterSelectAll = new StiContextMenuItem
            {
                CheckOnClick = true,
                Text = Loc.Get("Dashboard", "SelectAll"),
                Enabled = IsAllowed(StiDataTransformationRestrictions.Filters)
            };
            this.itemFilterSelectAll.Click += ItemFilterSelectAll_Click;
            this.Menu.Items.Add(this.itemFilterSelectAll);

            // Computed once from the existing rules. It decides how those rules map to each
            // value's initial check mark.
            var conditionGroupType = GetDataFilterConditionGroupType();

            this.FilterItems.ForEach(i =>
            {
                var isChecked = CheckCondition(conditionGroupType, i.FilterString);
                var itemFilterItem = new StiContextMenuItem()
                {
                    CheckOnClick = true,
                    Text = i.DisplayString,
                    Tag = i,
                    Checked = isChecked,
                    Enabled = IsAllowed(StiDataTransformationRestrictions.Filters),
                };
                itemFilterItem.Click += ItemFilterItem_Click;
                // The back reference lets SelectAll and ApplyFiltersFromList read and set each
                // value's check state through FilterItems.
                i.MenuItem = itemFilterItem;

                if (isScrollable)
                {
                    // Copies the menu item's Checked state to the matching row of the list box, so
                    // SelectAll changes also show inside the scrolling list.
                    itemFilterItem.CheckedChanged += (sender2, e2) =>
                    {
                        var indexCBitem = this.itemFiltersList.Items.IndexOf(itemFilterItem);
                        if (indexCBitem != -1)
                            this.itemFiltersList.ListBox.SetItemChecked(indexCBitem, (sender2 as ToolStripMenuItem).Checked);
                    };
                    this.itemFiltersList.Items.Add(itemFilterItem, isChecked);
                }
                else
                    this.Menu.Items.Add(itemFilterItem);
            });

            if (isScrollable)
                this.Menu.Items.Add(this.itemFiltersList);
        }

        #region FilterItemsMenuIT
        /// <summary>
        /// Adds a separator whenever the submenu already holds an even, nonzero number of
        /// conditions, which groups them in pairs. Numbers give Equals/NotEquals, then
        /// GreaterThanOrEqualTo/LessThanOrEqualTo, GreaterThan/LessThan, Between/NotBetween and
        /// IsNull/IsNotNull.
        /// </summary>
        private void CreateCustomConditionFilterMenuItem(StiContextMenuItem menu, StiDataFilterCondition condition)
        {
            var count = menu.DropDownItems.Cast<ToolStripItem>().Count(i => !(i is StiSeparatorContextMenuItem));
            var addSeporator = count % 2 == 0 && count > 0;
            if (addSeporator)
                menu.DropDownItems.Add(new StiSeparatorContextMenuItem());

            // Conditions that open the filter dialog get a trailing "...". The null and empty
            // checks apply at once in ItemCustomConditionFilter_Click and get no ellipsis.
            var itemCondition = new StiContextMenuItem()
            {
                Text = Loc.Get("PropertyEnum", $"StiFilterCondition{condition}") + ((condition != StiDataFilterCondition.IsNull && condition != StiDataFilterCondition.IsEmpty && condition != StiDataFilterCondition.IsNotNull && condition != StiDataFilterCondition.IsNotEmpty) ? "..." : string.Empty),
                Tag = condition
            };
            itemCondition.Click += ItemCustomConditionFilter_Click;
            menu.DropDownItems.Add(itemCondition);
        }

        private void CreateNumberFilterMenuItems()
        {
            var itemNumberFilters = new StiContextMenuItem()
            {
                Text = Loc.Get("Dashboard", "NumberFilters") + "...",
                Enabled = IsAllowed(StiDataTransformationRestrictions.Filters),
            };
            this.Menu.Items.Add(itemNumberFilters);

            // Ten conditions, giving five pairs in the submenu.
            var filters = new[]
            {
                StiDataFilterCondition.Equals, StiDataFilterCondition.NotEquals,
                StiDataFilterCondition.GreaterThanOrEqualTo, StiDataFilterCondition.LessThanOrEqualTo, StiDataFilterCondition.GreaterThan, StiDataFilterCondition.LessThan,
                StiDataFilterCondition.Between, StiDataFilterCondition.NotBetween,
                StiDataFilterCondition.IsNull, StiDataFilterCondition.IsNotNull
            };

            foreach (var filter in filters)
            {
                CreateCustomConditionFilterMenuItem(itemNumberFilters, filter);
            }
        }

        private void CreateDateFilterMenuItems()
        {
            var itemDateFilters = new StiContextMenuItem()
            {
                Text = Loc.Get("Dashboard", "DateFilters") + "...",
                Enabled = IsAllowed(StiDataTransformationRestrictions.Filters),
            };
            this.Menu.Items.Add(itemDateFilters);

            // The same ten conditions as for numbers.
            var filters = new[]
            {
                StiDataFilterCondition.Equals, StiDataFilterCondition.NotEquals,
                StiDataFilterCondition.GreaterThanOrEqualTo, StiDataFilterCondition.LessThanOrEqualTo, StiDataFilterCondition.GreaterThan, StiDataFilterCondition.LessThan,
                StiDataFilterCondition.Between, StiDataFilterCondition.NotBetween,
                StiDataFilterCondition.IsNull, StiDataFilterCondition.IsNotNull
            };

            foreach (var filter in filters)
            {
                CreateCustomConditionFilterMenuItem(itemDateFilters, filter);
            }
        }

        private void CreateBooleanFilterMenuItems()
        {
            var itemBooleanFilters = new StiContextMenuItem()
            {
                Text = Loc.Get("Dashboard", "BooleanFilters") + "...",
                Enabled = IsAllowed(StiDataTransformationRestrictions.Filters)
            };
            this.Menu.Items.Add(itemBooleanFilters);

            // Four conditions, giving the pairs Equals/NotEquals and IsNull/IsNotNull.
            var filters = new[]
            {
                StiDataFilterCondition.Equals, StiDataFilterCondition.NotEquals,
                StiDataFilterCondition.IsNull, StiDataFilterCondition.IsNotNull
            };

            foreach (var filter in filters)
            {
                CreateCustomConditionFilterMenuItem(itemBooleanFilters, filter);
            }
        }

        private void CreateStringFilterMenuItems()
        {
            var itemStringFilters = new StiContextMenuItem()
            {
                Text = Loc.Get("Dashboard", "StringFilters"),
                Enabled = IsAllowed(StiDataTransformationRestrictions.Filters)
            };
            this.Menu.Items.Add(itemStringFilters);

            // Ten conditions, including the text-only Contains, BeginsWith, EndsWith and the empty
            // checks.
            var filters = new[]
            {
                StiDataFilterCondition.Equals, StiDataFilterCondition.NotEquals,
                StiDataFilterCondition.Contains, StiDataFilterCondition.NotContains,
                StiDataFilterCondition.BeginsWith, StiDataFilterCondition.EndsWith,
                StiDataFilterCondition.IsEmpty, StiDataFilterCondition.IsNotEmpty,
                StiDataFilterCondition.IsNull, StiDataFilterCondition.IsNotNull
            };

            foreach (var filter in filters)
            {
                CreateCustomConditionFilterMenuItem(itemStringFilters, filter);
            }
        }
        #endregion

        /// <summary>
        /// Opens the full filters dialog for the column when clicked.
        /// </summary>
        private void CreateCustomFilterMenuItem()
        {
            this.itemCustomFilter = new StiContextMenuItem
            {
                Text = Loc.Get("Dashboard", "CustomFilter"),
                Enabled = IsAllowed(StiDataTransformationRestrictions.Filters)
            };
            this.itemCustomFilter.Click += ItemCustomFilter_Click;
            this.Menu.Items.Add(this.itemCustomFilter);
        }

        private void RetrieveDataColumnItems(List<IStiMeter> meters, int columnIndex) 
        {
            // Returns without touching any column state for an index outside the meter list or a
            // null meter.
            if (columnIndex < 0 || columnIndex >= meters.Count || meters[columnIndex] == null)
                return;

            // The meter's expression is resolved to a data column through the dashboard. A result
            // that is not a data column means there are no values to list.
            var column = QueryObject.GetDataColumnFromExpression(meters[columnIndex].Expression) as StiDataColumn;

            if (column == null)
            {
                this.FilterItems = null;
                return;
            }

            // Values come only from a table already in the data picker cache. Nothing is queried
            // here.
            var dataColumnTable = StiDataPicker.GetFromCache(column.DataSource);
            if (dataColumnTable == null)
            {
                this.FilterItems = null;
                return;
            }

            this.ColumnKey = meters[columnIndex].Key;
            this.ColumnPath = column.DataSource.Name + "." + column.Name;

            // If the cached table has no column named by the path, the method stops before the
            // type and values are read.
            var dataColumnIndex = dataColumnTable.Columns.IndexOf(ColumnPath);
            if (dataColumnIndex == -1)
                return;

            ColumnType = dataColumnTable.Columns[dataColumnIndex].DataType;
            // True when this column is one of the table's primary key columns.
            PrimaryKey = dataColumnTable.PrimaryKey.Any(c => c == dataColumnTable.Columns[dataColumnIndex]);

            var comparer = new StiDataFilterComparer();
            // Keeps null, DBNull, numeric, date, string and boolean values, removes duplicates,
            // then sorts them with StiDataFilterComparer.
            var filterItems = Distinct(dataColumnTable.AsEnumerable().Select(r => r[dataColumnIndex]).Where(IsValueCanBeFiltered)).OrderBy(c => c, comparer).ToList();
            comparer.ConvertStrings = true;

            // Non-blank values keep their sorted order. Every blank or whitespace-only value
            // collapses into one empty-string item after them, and null or DBNull becomes one null
            // item at the very end. So "b", "a", "  ", "" and DBNull give a, b, an empty item and
            // a null item, with a before b if the comparer puts it first.
            var items = filterItems.Where(i => i != null && i != DBNull.Value && !string.IsNullOrWhiteSpace(i.ToString()))
                .Select(i => new StiTableElementSortFilterMenuItem(i, ColumnType)).ToList();

            bool containsEmptyItem = filterItems.Any(i => i != null && i != DBNull.Value && string.IsNullOrWhiteSpace(i.ToString()));
            if (containsEmptyItem)
                items.Add(new StiTableElementSortFilterMenuItem(string.Empty, ColumnType));

            bool containsNullItem = filterItems.Any(i => (i == null || i == DBNull.Value));
            if (containsNullItem)
                items.Add(new StiTableElementSortFilterMenuItem(null, ColumnType));

            this.FilterItems = items;
        }

        /// <summary>
        /// Null and DBNull pass so the list can offer a null entry. Values of any other type are
        /// dropped.
        /// </summary>
        private bool IsValueCanBeFiltered(object value)
        {
            if (value == null || value == DBNull.Value)
                return true;

            var type = value.GetType();

            return type.IsNumericType()
                || type.IsDateType()
                || type == typeof(string)
                || type == typeof(bool);
        }

        /// <summary>
        /// Maps existing rules to a value's check mark. Under Equals rules a value is checked when
        /// a rule selects it: IsNull for the null item, IsEmpty for the empty item, or an equal
        /// Value. Under NotEquals rules a value is checked unless a rule excludes it.
        /// </summary>
        private bool CheckCondition(StiDataFilterConditionGroupType groupType, string value)
        {
            var rules = Filters.Where(r => r.Key == this.ColumnKey || (r.Key == null && r.Path == this.ColumnPath));

            if (groupType == StiDataFilterConditionGroupType.Equals)
            {
                if (value == null)
                    return rules.Any(r => r.Condition == StiDataFilterCondition.IsNull);

                if (value == string.Empty)
                    return rules.Any(r => r.Condition == StiDataFilterCondition.IsEmpty);

                return rules.Any(r => r.Value == value);
            }

            if (groupType == StiDataFilterConditionGroupType.NotEquals)
            {
                if (value == null)
                    return rules.All(r => r.Condition != StiDataFilterCondition.IsNotNull);

                if (value == string.Empty)
                    return rules.All(r => r.Condition != StiDataFilterCondition.IsNotEmpty);

                return rules.All(r => r.Value != value);
            }

            // The All and Unknown groups leave every value unchecked here. For All, the Opening
            // handler then checks everything because no rule exists.
            return false;
        }

        private IEnumerable<object> Distinct(IEnumerable<object> items)
        {
            // Only the first value is inspected. When it is a DateTime, every value is converted
            // to a nullable DateTime before duplicates are removed. An empty sequence gives null
            // here and falls through to a plain Distinct.
            if (items.FirstOrDefault() is DateTime)
                return items.Select(StiValueHelper.TryToNullableDateTime).Cast<DateTime?>().GroupBy(x => (x.HasValue) ? x.Value : x).Select(x => x.Key).Cast<object>().Distinct();

            return items.Distinct();
        }

        /// <summary>
        /// Classifies the column's current rules. No rules gives All. Only Equals, IsEmpty or
        /// IsNull gives Equals, and only NotEquals, IsNotEmpty or IsNotNull gives NotEquals. Equals
        /// "A" with IsNull gives Equals, while Equals "A" with Contains gives Unknown.
        /// </summary>
        private StiDataFilterConditionGroupType GetDataFilterConditionGroupType()
        {
            var rules = Filters.Where(r => r.Key == this.ColumnKey || (r.Key == null && r.Path == this.ColumnPath));

            if (!rules.Any()) // not exist
                return StiDataFilterConditionGroupType.All;

            if (rules.All(r => r.Condition == StiDataFilterCondition.Equals || r.Condition == StiDataFilterCondition.IsEmpty || r.Condition == StiDataFilterCondition.IsNull)) // exist only equals
                return StiDataFilterConditionGroupType.Equals;

            if (rules.All(r => r.Condition == StiDataFilterCondition.NotEquals || r.Condition == StiDataFilterCondition.IsNotEmpty || r.Condition == StiDataFilterCondition.IsNotNull)) // exist only not equals
                return StiDataFilterConditionGroupType.NotEquals;

            return StiDataFilterConditionGroupType.Unknown;
        }

        /// <summary>
        /// Rebuilds the column's rules from the value check marks. It first removes every rule for
        /// the column, including ones added through the dialogs.
        /// </summary>
        private void ApplyFiltersFromList()
        {
            Filters.RemoveAll(r => r.Key == this.ColumnKey || (r.Key == null && r.Path == this.ColumnPath));
            // Select all checked leaves the column with no rules, so it is unfiltered.
            if (this.itemFilterSelectAll.Checked)
                return;
            
            var countChecked = this.FilterItems.Count(i => i.MenuItem != null && i.MenuItem.Checked);
            // With nothing checked, one IsAlwaysFalse rule hides every row.
            if (countChecked == 0)
            {
                Filters.Add(new StiDataFilterRule(this.ColumnKey, this.ColumnPath, StiDataFilterCondition.IsAlwaysFalse));
                return;
            }

            // Chooses the shorter rule list. With 10 values and 3 checked, 3 <= 5 writes three
            // Equals rules. With 7 checked, it writes NotEquals rules for the 3 unchecked values.
            // With 11 values the limit is 5, so 6 checked gives five NotEquals rules.
            var conditionGroupType = countChecked <= this.FilterItems.Count/2 ? StiDataFilterConditionGroupType.Equals : StiDataFilterConditionGroupType.NotEquals;

            this.FilterItems.ForEach(i =>
            {
                if (conditionGroupType == StiDataFilterConditionGroupType.Equals && i.MenuItem != null && i.MenuItem.Checked)
                {
                    // Each return inside the lambda only ends the current value, much like
                    // continue.
                    if (i.FilterString == null)
                    {
                        Filters.Add(new StiDataFilterRule(this.ColumnKey, this.ColumnPath, StiDataFilterCondition.IsNull));
                        return;
                    }
                    if (i.FilterString == string.Empty)
                    {
                        Filters.Add(new StiDataFilterRule(this.ColumnKey, this.ColumnPath, StiDataFilterCondition.IsEmpty));
                        return;
                    }

                    Filters.Add(new StiDataFilterRule(this.ColumnKey, this.ColumnPath, StiDataFilterCondition.Equals, i.FilterString));
                    return;
                }

                if (conditionGroupType == StiDataFilterConditionGroupType.NotEquals && (i.MenuItem == null || !i.MenuItem.Checked))
                {
                    if (i.FilterString == null)
                    {
                        Filters.Add(new StiDataFilterRule(this.ColumnKey, this.ColumnPath, StiDataFilterCondition.IsNotNull));
                        return;
                    }
                    if (i.FilterString == string.Empty)
                    {
                        Filters.Add(new StiDataFilterRule(this.ColumnKey, this.ColumnPath, StiDataFilterCondition.IsNotEmpty));
                        return;
                    }

                    Filters.Add(new StiDataFilterRule(this.ColumnKey, this.ColumnPath, StiDataFilterCondition.NotEquals, i.FilterString));
                }
            });
        }

        /// <summary>
        /// Sets all value check marks at once. Remove filter is enabled only when not everything is
        /// selected.
        /// </summary>
        private void SelectAll(bool value)
        {
            if (this.itemFilterRemove != null)
                this.itemFilterRemove.Enabled = !value;

            if (this.itemFilterSelectAll != null)
                this.itemFilterSelectAll.Checked = value;

            if (this.FilterItems != null)
                this.FilterItems.Where(i => i.MenuItem != null).ToList().ForEach(i => i.MenuItem.Checked = value);
        }

        /// <summary>
        /// Non-blank values passed to the filters dialog. The null and empty entries are left out.
        /// </summary>
        protected List<string> GetFilterStringItems() => this.FilterItems.Select(i => i.FilterString).Where(i => !string.IsNullOrWhiteSpace(i)).ToList();

        /// <summary>
        /// A restriction is disallowed only when all of its bits are set in Restrictions. If
        /// Restrictions holds just Sorts, the sort items are disabled while filter items stay
        /// enabled, provided the two flags share no bits.
        /// </summary>
        protected bool IsAllowed(StiDataTransformationRestrictions restriction) => (this.Restrictions & restriction) != restriction;

        #region Events
        /// <summary>
        /// Checking everything and then applying leaves the column with no rules. CheckStatus then
        /// refreshes the designer's state for the change.
        /// </summary>
        private void ItemFilterRemove_Click(object sender, EventArgs e)
        {
            SelectAll(true);
            ApplyFiltersFromList();
            FiltersChanged?.Invoke(this, EventArgs.Empty);
            StiElementActionHelper.CheckStatus(null, this.Designer.DesignerControl as StiDesignerControl);
        }

        private void ItemFilterSelectAll_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled the item when Click runs, so Checked holds the new
            // state.
            SelectAll(this.itemFilterSelectAll.Checked);
            ApplyFiltersFromList();
            FiltersChanged?.Invoke(this, EventArgs.Empty);
            StiElementActionHelper.CheckStatus(null, this.Designer.DesignerControl as StiDesignerControl);
        }

        private void ItemFilterItem_Click(object sender, EventArgs e)
        {
            // The clicked item has already toggled through CheckOnClick. Select all is recomputed
            // before applying because ApplyFiltersFromList writes no rules while it is checked.
            this.itemFilterSelectAll.Checked = this.FilterItems.Where(i => i.MenuItem != null).All(i => i.MenuItem.Checked);
            ApplyFiltersFromList();
            this.itemFilterRemove.Enabled = Filters.Any(r => r.Key == this.ColumnKey || (r.Key == null && r.Path == this.ColumnPath));
            FiltersChanged?.Invoke(this, EventArgs.Empty);
            StiElementActionHelper.CheckStatus(null, this.Designer.DesignerControl as StiDesignerControl);
        }

        private void ItemCustomFilter_Click(object sender, EventArgs e)
        {
            var filterItems = GetFilterStringItems();

            // The dialog receives the element's filter list and the column's identity, type and
            // values.
            using (var form = new StiTableElementFiltersForm(Designer, Filters, this.ColumnKey, this.ColumnPath, this.ColumnType, filterItems))
			{
				if (form.ShowDialog(this.ParentForm) == DialogResult.OK)
                {
                    // After OK, Remove filter is enabled only if the column now has rules.
                    this.itemFilterRemove.Enabled = Filters.Any(r => r.Key == this.ColumnKey || (r.Key == null && r.Path == this.ColumnPath));
                    FiltersChanged?.Invoke(this, EventArgs.Empty);
                    StiElementActionHelper.CheckStatus(null, this.Designer.DesignerControl as StiDesignerControl);
                }
			}
        }

        private void ItemCustomConditionFilter_Click(object sender, EventArgs e)
        {
            var filterItems = GetFilterStringItems();
            var condition = (StiDataFilterCondition)(sender as ToolStripMenuItem).Tag;

            // These four conditions need no value, so they apply at once without the dialog.
            if (condition == StiDataFilterCondition.IsNull
                || condition == StiDataFilterCondition.IsNotNull
                || condition == StiDataFilterCondition.IsEmpty
                || condition == StiDataFilterCondition.IsNotEmpty)
            {
                var rule = new StiDataFilterRule(this.ColumnKey, this.ColumnPath, condition);

                // Replaces every existing rule for the column with the single new rule, inserted
                // at the front of the list.
                Filters.RemoveAll(r => r.Key == this.ColumnKey || (r.Key == null && r.Path == this.ColumnPath));
                Filters.Insert(0, rule);

                FiltersChanged?.Invoke(this, EventArgs.Empty);
                StiElementActionHelper.CheckStatus(null, this.Designer.DesignerControl as StiDesignerControl);
                return;
            }
            
            // Opens the same dialog as Custom filter, this time also given the chosen condition.
            using (var form = new StiTableElementFiltersForm(Designer, Filters, this.ColumnKey, this.ColumnPath, this.ColumnType, filterItems, condition))
			{
				if (form.ShowDialog(this.ParentForm) == DialogResult.OK)
                {
                    FiltersChanged?.Invoke(this, EventArgs.Empty);
                    StiElementActionHelper.CheckStatus(null, this.Designer.DesignerControl as StiDesignerControl);
                }
			}
        }
        #endregion
        #endregion

        /// <summary>
        /// The menu strip comes from the caller and stays empty until CreateItems fills it.
        /// Restrictions disable the matching sort or filter items.
        /// </summary>
        public StiTableElementSortFilterMenu(ContextMenuStrip menu, IStiTableElement tableElement, Form parentForm = null, StiDataTransformationRestrictions restrictions = StiDataTransformationRestrictions.None)
        {
            this.Menu = menu;
            this.TableElement = tableElement;
            this.ParentForm = parentForm;
            this.Restrictions = restrictions;
        }
        #endregion
    }
}
