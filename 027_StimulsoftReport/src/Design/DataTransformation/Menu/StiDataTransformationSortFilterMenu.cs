/*
 * Builds the sort and filter drop-down for one column of the data transformation editor and writes
 * the user's choices back to the editor form's sort and filter rule lists, then asks the form to
 * reapply them. CreateItems clears the menu and adds three mutually exclusive sort items. It then
 * adds a filter section built from the distinct values of the form's sample table: a select-all
 * item, one checkable item per value, and optional blanks and nulls items. Every filter click
 * rebuilds this column's rules through GetFilter. Each time the popup opens, the sort checks are
 * reread from the rules.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.DataTransformation.Controls;
using Stimulsoft.Report.Design.Images;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Stimulsoft.Report.Design.DataTransformation.Menu
{
    public class StiDataTransformationSortFilterMenu
    {
        protected StiDataTransformationEditorForm EditorForm { get; }

        protected ButtonItem Menu { get; }

        private StiDataColumn Column { get; }

        private string ColumnKey => Column?.Key;

        /// <summary>
        /// This is re-evaluated on each read, so it reflects the form's current rule list, which
        /// filter clicks replace.
        /// </summary>
        private IEnumerable<StiDataFilterRule> ColumnFilterRules => EditorForm.TransformationFilterRules.Where(r => r.Key == ColumnKey);

        private ButtonItem itemSortAsc;
        private ButtonItem itemSortDesc;
        private ButtonItem itemSortNone;
        /// <summary>
        /// Holds one item per distinct non-null value in sorted order. GetFilter and IsAllCheck
        /// walk this list whether the items sit in the menu or in the checked list box.
        /// </summary>
        private List<ButtonItem> itemFilterItems = new List<ButtonItem>();
        private ButtonItem itemFilterSelectAll;
        private ButtonItem itemFilterBlanks;
        private ButtonItem itemFilterNulls;

        public StiDataTransformationSortFilterMenu(ButtonItem menu, StiDataTransformationEditorForm editorForm, StiDataColumn column)
        {
            Menu = menu;
            EditorForm = editorForm;
            Column = column;
        }

        public virtual void CreateItems()
        {
            Menu.SubItems.Clear();
            CreateSortMenuItems();
            CreateFilterMenuItems();

            Menu.PopupOpen += (a, b) =>
            {
                var sortDirection = StiDataSortRuleHelper.GetSortDirection(EditorForm.TransformationSortRules, EditorForm.TransformationColumnKeys, ColumnKey);
                itemSortAsc.Checked = sortDirection == StiDataSortDirection.Asc;
                itemSortDesc.Checked = sortDirection == StiDataSortDirection.Desc;
                itemSortNone.Checked = sortDirection == StiDataSortDirection.None;

                // No rule for this column means no filter, so every filter item is shown checked.
                // When rules exist, the checks set at creation are left alone.
                if (!ColumnFilterRules.Any())
                    SetAll(true);
            };
        }

        #region CreateSortFilterMenuItems
        private void CreateSortMenuItems()
        {
            CreateSortAscMenuItem();
            CreateSortDescMenuItem();
            CreateNoSortMenuItem();
        }

        protected virtual void CreateSortAscMenuItem()
        {
            itemSortAsc = new ButtonItem() { Text = LocSortAsc, Image = StiReportDesignImages.Actions.SortAsc() };
            itemSortAsc.Click += (a, b) =>
            {
                // The three sort items act as one choice: setting one clears the other two before
                // the rule is written.
                itemSortAsc.Checked = true;
                itemSortDesc.Checked = false;
                itemSortNone.Checked = false;

                // The helper's result replaces the form's sort rules. The grid headers are then
                // invalidated and the sort and filter reapplied.
                EditorForm.TransformationSortRules = StiDataSortRuleHelper.SetSortDirection(EditorForm.TransformationSortRules, EditorForm.TransformationColumnKeys, ColumnKey, StiDataSortDirection.Asc);
                EditorForm.InvalidateDataGridSampleHeaders();
                EditorForm.ApplySortFilter();
            };
            Menu.SubItems.Add(itemSortAsc);
        }
        
        protected virtual void CreateSortDescMenuItem()
        {
            itemSortDesc = new ButtonItem() { Text = LocSortDesc, Image = StiReportDesignImages.Actions.SortDesc() };
            itemSortDesc.Click += (a, b) =>
            {
                itemSortAsc.Checked = false;
                itemSortDesc.Checked = true;
                itemSortNone.Checked = false;

                EditorForm.TransformationSortRules = StiDataSortRuleHelper.SetSortDirection(EditorForm.TransformationSortRules, EditorForm.TransformationColumnKeys, ColumnKey, StiDataSortDirection.Desc);
                EditorForm.InvalidateDataGridSampleHeaders();
                EditorForm.ApplySortFilter();
            };
            Menu.SubItems.Add(itemSortDesc);
        }
        
        protected virtual void CreateNoSortMenuItem()
        {
            itemSortNone = new ButtonItem() { Text = Loc.Get("FormBand", "NoSort") };
            itemSortNone.Click += (a, b) =>
            {
                itemSortAsc.Checked = false;
                itemSortDesc.Checked = false;
                itemSortNone.Checked = true;

                EditorForm.TransformationSortRules = StiDataSortRuleHelper.SetSortDirection(EditorForm.TransformationSortRules, EditorForm.TransformationColumnKeys, ColumnKey, StiDataSortDirection.None);
                EditorForm.InvalidateDataGridSampleHeaders();
                EditorForm.ApplySortFilter();
            };
            Menu.SubItems.Add(itemSortNone);
        }

        private void CreateFilterMenuItems()
        {
            CreateFilterMenuItem();
        }

        protected virtual void CreateFilterMenuItem()
        {
            DataTable dt = EditorForm.DataTableSample;
            // Values are found by the column's Name in the sample table, while the rules are keyed
            // by the column's Key.
            int columnIndex = dt.Columns.IndexOf(Column.Name);
            // Distinct cuts DateTime values to their date. The result is ordered with
            // StiDataFilterComparer, which sets the order of the items.
            var uniqueItems = Distinct(dt.Rows.Cast<DataRow>().Select(r => r[columnIndex])).OrderBy(c => c, new StiDataFilterComparer()).ToList();
            var hasNulls = uniqueItems.Any(i => i == null || i == DBNull.Value);
            // Null and DBNull are removed from the value list because only the separate (Nulls)
            // item offers them.
            uniqueItems = uniqueItems.Where(i => i != null && i != DBNull.Value).ToList();
            // Whitespace-only values stay in the list and get their own value items, as well as
            // turning on the (Blanks) item.
            var hasBlanks = uniqueItems.Any(i => i != null && i != DBNull.Value && string.IsNullOrWhiteSpace(i.ToString()));

            // Past ten values, the value items go into a checked list box. For example, 11
            // distinct non-null values use the list, while 10 go straight into the menu. The
            // select-all, blanks and nulls items are always added to the menu itself.
            var showCheckList = uniqueItems.Count() > 10;
            var listBox = new StiDataTransformationCheckedListBox();
            SubItemsCollection subItems = showCheckList ? listBox.SubItems : Menu.SubItems;

            // BeginGroup separates the filter section from the sort items. AutoCollapseOnClick
            // false keeps the menu open so several values can be toggled in one visit.
            itemFilterSelectAll = new ButtonItem() { BeginGroup = true, AutoCheckOnClick = true, AutoCollapseOnClick = false, Text = "(Select all)" };
            itemFilterSelectAll.Click += (a, b) =>
            {
                // Copies the select-all state onto every filter item. A checked select-all then
                // makes GetFilter leave this column without rules.
                SetAll(itemFilterSelectAll.Checked);
                EditorForm.TransformationFilterRules = GetFilter();
                EditorForm.ApplySortFilter();
            };
            Menu.SubItems.Add(itemFilterSelectAll);

            foreach (var item in uniqueItems)
            {
                var type = dt.Columns[columnIndex].DataType;
                var strFilter = ToFilterString(item, type);
                // The item starts checked when any rule of this column already carries the same
                // filter string, so earlier choices survive a rebuild. The Tag keeps that string
                // for GetFilter.
                var filterItem = new ButtonItem() { AutoCollapseOnClick = false, AutoCheckOnClick = true, Checked = ColumnFilterRules.Any(i => i.Value == strFilter), Text = ToDisplayString(item, type), Tag = strFilter };
                filterItem.Click += (a, b) =>
                {
                    // Select-all follows the items: it is checked only while every value, blanks
                    // and nulls item is checked.
                    itemFilterSelectAll.Checked = IsAllCheck();
                    EditorForm.TransformationFilterRules = GetFilter();
                    EditorForm.ApplySortFilter();
                };
                itemFilterItems.Add(filterItem);
                subItems.Add(filterItem);
            }

            if (hasBlanks)
            {
                itemFilterBlanks = new ButtonItem() { AutoCollapseOnClick = false, AutoCheckOnClick = true, Checked = ColumnFilterRules.Any(r => r.Condition == StiDataFilterCondition.IsNullOrWhiteSpace), Text = "(Blanks)" };
                itemFilterBlanks.Click += (a, b) =>
                {
                    itemFilterSelectAll.Checked = IsAllCheck();
                    EditorForm.TransformationFilterRules = GetFilter();
                    EditorForm.ApplySortFilter();
                };
                Menu.SubItems.Add(itemFilterBlanks);
            }

            if (hasNulls)
            {
                itemFilterSelectAll.Checked = false;
                itemFilterNulls = new ButtonItem() { AutoCollapseOnClick = false, AutoCheckOnClick = true, Checked = ColumnFilterRules.Any(r => r.Condition == StiDataFilterCondition.IsNull), Text = "(Nulls)" };
                itemFilterNulls.Click += (a, b) =>
                {
                    itemFilterSelectAll.Checked = IsAllCheck();
                    EditorForm.TransformationFilterRules = GetFilter();
                    EditorForm.ApplySortFilter();
                };
                Menu.SubItems.Add(itemFilterNulls);
            }

            // Added last, so in list mode the list box sits below the select-all, blanks and nulls
            // items.
            if (showCheckList)
                Menu.SubItems.Add(listBox);
        }

        /// <summary>
        /// Builds the menu text. Null becomes (null), defined enum values show their name, a
        /// DateTime shows the current culture's short date, and anything else uses ToString.
        /// </summary>
        private string ToDisplayString(object value, Type type)
        {
            if (value == DBNull.Value || value == null)
                return "(null)";

            if (type.IsEnum && Enum.IsDefined(type, value))
                return Enum.GetName(type, value);

            if (value is DateTime)
                return ((DateTime)value).ToShortDateString();

            return value.ToString();
        }

        /// <summary>
        /// Builds the string stored in Equals rules and compared when restoring checks. It has no
        /// null branch; it is called only with the non-null values left after filtering. Dates use
        /// the day, month, four-digit year pattern.
        /// </summary>
        private string ToFilterString(object value, Type type)
        {
            if (type.IsEnum && Enum.IsDefined(type, value))
                return Enum.GetName(type, value);

            if (value is DateTime)
                return ((DateTime)value).ToString("dd/MM/yyyy");

            return value.ToString();
        }

        /// <summary>
        /// Keeps every rule of the other columns, so one column's menu leaves other columns'
        /// filters as they are.
        /// </summary>
        private List<StiDataFilterRule> RemoveKey(List<StiDataFilterRule> rules)
        {
            return rules.Where(r => r.Key != ColumnKey).ToList();
        }

        /// <summary>
        /// Unless select-all is checked, each checked item adds one rule for this column. For
        /// example, with values A, B and C, B and C checked, and no blanks or nulls items, the
        /// column gets two Equals rules, for B and C.
        /// </summary>
        private List<StiDataFilterRule> GetFilter()
        {
            var result = RemoveKey(EditorForm.TransformationFilterRules);
            if (itemFilterSelectAll.Checked) return result;

            if (itemFilterBlanks != null && itemFilterBlanks.Checked)
                result.Add(new StiDataFilterRule(ColumnKey, StiDataFilterCondition.IsNullOrWhiteSpace, null));
            if (itemFilterNulls != null && itemFilterNulls.Checked)
                result.Add(new StiDataFilterRule(ColumnKey, StiDataFilterCondition.IsNull, null));
            foreach (var item in itemFilterItems)
                if (item.Checked)
                    result.Add(new StiDataFilterRule(ColumnKey, StiDataFilterCondition.Equals, item.Tag.ToString()));
            return result;
        }

        /// <summary>
        /// Items that do not exist count as checked, so a column without blanks or nulls depends
        /// only on its value items.
        /// </summary>
        private bool IsAllCheck() =>
            itemFilterItems.All(i => i.Checked) && 
                (itemFilterBlanks == null || (itemFilterBlanks != null && itemFilterBlanks.Checked)) && 
                (itemFilterNulls == null || (itemFilterNulls != null && itemFilterNulls.Checked));

        /// <summary>
        /// Changes only the checks; the form's rules stay as they are until a click handler
        /// rebuilds them.
        /// </summary>
        private void SetAll(bool value)
        {
            itemFilterSelectAll.Checked = value;
            itemFilterItems.ForEach(i => i.Checked = value);
            SetBlanks(value);
            SetNulls(value);
        }

        private void SetBlanks(bool value)
        {
            if (itemFilterBlanks != null)
                itemFilterBlanks.Checked = value;
        }

        private void SetNulls(bool value)
        {
            if (itemFilterNulls != null)
                itemFilterNulls.Checked = value;
        }
        #endregion

        #region Property localize
        /// <summary>
        /// Numeric columns get the smallest-to-largest wording; other columns, or a null Column,
        /// get the A to Z wording.
        /// </summary>
        private string LocSortAsc
        {
            get
            {
                return Column != null && Column.IsNumericType() ?
                    Loc.Get("Dashboard", "SortSmallestToLargest") :
                    Loc.Get("Dashboard", "SortAZ");
            }
        }

        private string LocSortDesc
        {
            get
            {
                return Column != null && Column.IsNumericType() ?
                    Loc.Get("Dashboard", "SortLargestToSmallest") :
                    Loc.Get("Dashboard", "SortZA");
            }
        }
        #endregion

        /// <summary>
        /// Only the first value picks the path. When it is a DateTime, values are cut to their
        /// date, so two times on one day give one item, and other values the helper cannot turn into
        /// a date are dropped while nulls are kept as one item. A column whose first value is null takes the plain path and keeps
        /// times.
        /// </summary>
        private IEnumerable<object> Distinct(IEnumerable<object> items)
        {
            // An empty sample gives null here, which takes the plain path.
            var first = items.FirstOrDefault();

            if (first is DateTime)
            {
                // Dates are grouped to one per day. A single DBNull is appended when any item is
                // null or DBNull, so the caller's null check still sees it.
                return items
                    .Select(StiValueHelper.TryToNullableDateTime)
                    .Where(d => d.HasValue)
                    .Cast<DateTime>()
                    .Select(x => x.Date)
                    .GroupBy(x => x)
                    .Select(x => x.Key)
                    .Cast<object>()
                    .Distinct()
                    .Concat(items.Any(i => i == null || i == DBNull.Value) ? new object[] { DBNull.Value } : new object[0]);
            }

            // Other values are compared by the default equality of the boxed values, so equal
            // numbers or strings collapse into one item.
            return items.Distinct();
        }
    }
}
