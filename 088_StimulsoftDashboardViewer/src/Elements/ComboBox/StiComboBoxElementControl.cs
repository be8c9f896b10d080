/*
 * Turns the table handed to a dashboard combo-box element into items for a derived list control,
 * and exposes the element's current selection as named constants. RefreshChild chooses between an
 * empty item list and items fetched by StiComboBoxHelper. It hands the result to the abstract
 * RefreshChildControl that subclasses implement. ResetFilter clears the element's user filters,
 * and resizing keeps the child full width and vertically centred.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

using Stimulsoft.Dashboard.Components.ComboBox;

namespace Stimulsoft.Dashboard.Viewer.Elements.ComboBox
{
    [ToolboxItem(false)]
    public abstract class StiComboBoxElementControl : StiFilterElementControl
    {
        #region Methods
        /// <summary>
        /// Subclasses rebuild their visible list from the given items. RefreshChild passes an empty
        /// array when there is nothing to show, so implementations must accept zero items.
        /// </summary>
        protected abstract void RefreshChildControl(StiComboBoxItem[] items);

        protected abstract bool IsAllItemsSelected();
        #endregion

        #region Properties
        /// <summary>
        /// This is null when the wrapped element is not a StiComboBoxElement, and every member
        /// below that reads through it then throws a NullReferenceException.
        /// </summary>
        protected StiComboBoxElement ComboBoxElement => this.Element as StiComboBoxElement;

        protected bool ShowAllValue => this.ComboBoxElement.ShowAllValue;

        [DefaultValue(0)]
        [Description("Limits the maximum number of items that can be selected. Set to 0 for unlimited selection.")]
        public int MaxSelectedItems => this.ComboBoxElement.MaxSelectedItems;
        #endregion

        #region Methods.Override
        public override void RefreshChild(Data.Engine.StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // A null table means no result, while a non-null table reporting IsEmpty means empty
            // data, so at most one of the two flags is set.
            this.IsShowNoResult = dataTable == null;
            this.IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            if (this.IsShowNoResult || this.IsShowEmptyData)
            {
                RefreshChildControl(new StiComboBoxItem[] { });
                return;
            }
            // ShowBlanks is passed through, so the helper decides whether blank values become
            // items.
            var items = StiComboBoxHelper.FetchItems(this.ComboBoxElement, dataTable, this.ComboBoxElement.ShowBlanks);

            RefreshChildControl(items);
        }

        public override void ResetFilter()
        {
            this.ComboBoxElement.UserFilters = new System.Collections.Generic.List<Data.Engine.StiDataFilterRule>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// A null or empty selected key or label becomes an empty string, so these constants are
        /// never null. The index is passed through unchanged.
        /// </summary>
        protected override System.Collections.Generic.Dictionary<string, object> GetConstants()
        {
            return new System.Collections.Generic.Dictionary<string, object>
            {
                { "SelectedKey", string.IsNullOrEmpty(this.ComboBoxElement.SelectedKey) ? "" : this.ComboBoxElement.SelectedKey },
                { "SelectedLabel", string.IsNullOrEmpty(this.ComboBoxElement.SelectedLabel) ? "" : this.ComboBoxElement.SelectedLabel },
                { "SelectedIndex", this.ComboBoxElement.SelectedIndex }
            };
        }
        #endregion

        #region Methods.Override.WinForms
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.Child.Width = this.Width;
            // This centres the child vertically. A 40-pixel child in a 100-pixel host gets Top =
            // (100 - 40) / 2 = 30, and integer division drops any half pixel.
            this.Child.Top = (this.Height - this.Child.Height) / 2;
        }
        #endregion

        #region Constructors
        public StiComboBoxElementControl(IStiElement element)
            : base(element)
        {
        }
        #endregion
    }
}
