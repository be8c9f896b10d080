/*
 * Base for list-box element controls: it exposes the element's list settings, turns a fetched data
 * table into list items, and publishes selection and tracking values as named constants.
 * RefreshChild chooses between the no-result, empty-data and normal states. Only in the normal
 * state does it build items with StiListBoxHelper and pass them to the descendant's
 * RefreshChildControl.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Dashboard.Viewer.Elements.ListBox
{
    [ToolboxItem(false)]
    public abstract class StiListBoxElementControl : StiFilterElementControl
    {
        #region Properties
        protected StiListBoxElement ListBoxElement => Element as StiListBoxElement;

        /// <summary>
        /// These pass-through properties cast Element on every read, so they fail if the element is
        /// not a StiListBoxElement.
        /// </summary>
        protected bool ShowAllValue => ListBoxElement.ShowAllValue;

        protected StiItemSelectionMode SelectionMode => ListBoxElement.SelectionMode;

        /// <summary>
        /// Gets or sets the maximum number of items that can be selected.
        /// </summary>
        [DefaultValue(0)]
        [System.ComponentModel.Description("Limits the maximum number of items that can be selected. Set to 0 for unlimited selection.")]
        public int MaxSelectedItems => ListBoxElement.MaxSelectedItems;
        #endregion

        #region Methods
        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // A null table sets the no-result flag and a non-null empty table sets the empty-data
            // flag. Both flags are rewritten on every call, so a previous state is cleared.
            IsShowNoResult = dataTable == null;
            IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            if (IsShowNoResult || IsShowEmptyData)
                return;

            // Blank values are kept or dropped according to the element's ShowBlanks setting.
            var items = StiListBoxHelper.FetchItems(ListBoxElement, dataTable, ListBoxElement.ShowBlanks);
            RefreshChildControl(items);
        }

        /// <summary>
        /// Called only with items fetched from a non-null, non-empty table.
        /// </summary>
        protected abstract void RefreshChildControl(StiListBoxItem[] items);

        protected override Dictionary<string, object> GetConstants()
        {
            // Null or empty keys and labels become string.Empty, so the four string constants are
            // never null; the two indexes pass through unchanged.
            return new Dictionary<string, object>
            {
                { "SelectedKey", string.IsNullOrEmpty(ListBoxElement.SelectedKey) ? string.Empty : ListBoxElement.SelectedKey },
                { "SelectedLabel", string.IsNullOrEmpty(ListBoxElement.SelectedLabel) ? string.Empty : ListBoxElement.SelectedLabel },
                { "SelectedIndex", ListBoxElement.SelectedIndex },
                { "TrackingKey", string.IsNullOrEmpty(ListBoxElement.TrackingKey) ? string.Empty : ListBoxElement.TrackingKey },
                { "TrackingLabel", string.IsNullOrEmpty(ListBoxElement.TrackingLabel) ? string.Empty : ListBoxElement.TrackingLabel },
                { "TrackingIndex", ListBoxElement.TrackingIndex }
            };
        }
        #endregion

        public StiListBoxElementControl(IStiElement element)
            : base(element)
        {
        }
    }
}
