/*
 * Base class for combo box filter elements in the WPF dashboard viewer. On each data refresh it
 * marks a null or empty table as "no result". Otherwise it builds the items from the table through
 * StiComboBoxHelper and passes them to the subclass's RefreshChildControl. Resetting clears the
 * element's user filters, and GetConstants exposes the current selection.
 */
using System.Collections.Generic;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.ComboBox
{
    public abstract class StiWpfComboBoxElementControl : StiWpfFilterElementControl
    {
        public StiWpfComboBoxElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {
        }

        /// <summary>
        /// Assumes the element is a StiComboBoxElement; for any other element the cast gives null
        /// and the members below would dereference it.
        /// </summary>
        protected StiComboBoxElement ComboBoxElement => this.Element as StiComboBoxElement;

        protected bool ShowAllValue => this.ComboBoxElement.ShowAllValue;

        protected abstract void RefreshChildControl(StiComboBoxItem[] items);

        protected abstract StiComboBoxItem GetSelectAllItem();

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            this.IsShowNoResult = dataTable == null || dataTable.IsEmpty;
            // No items are built or pushed to the subclass in this case, so the child keeps its
            // previous items.
            if (this.IsShowNoResult)
                return;

            var items = StiComboBoxHelper.FetchItems(this.ComboBoxElement, dataTable, this.ComboBoxElement.ShowBlanks);

            this.RefreshChildControl(items);
        }

        protected override void ResetFilter()
        {
            this.ComboBoxElement.UserFilters = new List<StiDataFilterRule>();
        }

        protected override Dictionary<string, object> GetConstants()
        {
            // A null or empty key or label becomes an empty string, so neither constant holds
            // null; SelectedIndex is passed as is.
            return new Dictionary<string, object>
            {
                { "SelectedKey", string.IsNullOrEmpty(this.ComboBoxElement.SelectedKey) ? "" : this.ComboBoxElement.SelectedKey },
                { "SelectedLabel", string.IsNullOrEmpty(this.ComboBoxElement.SelectedLabel) ? "" : this.ComboBoxElement.SelectedLabel },
                { "SelectedIndex", this.ComboBoxElement.SelectedIndex }
            };
        }
    }
}
