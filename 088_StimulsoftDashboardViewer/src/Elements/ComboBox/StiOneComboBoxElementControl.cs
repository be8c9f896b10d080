using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Elements.ComboBox
{
    /// <summary>
    /// Single-selection combo box filter: the chosen item filters the other elements; the "All"
    /// entry (when shown) clears the filter.
    /// </summary>
    [ToolboxItem(false)]
    public class StiOneComboBoxElementControl : StiComboBoxElementControl
    {
        #region Properties
        private System.Windows.Forms.ComboBox ComboBoxControl => this.Child as System.Windows.Forms.ComboBox;

        private StiComboBoxItem selectAllItem;
        #endregion

        #region Methods
        protected override void RefreshChildControl(StiComboBoxItem[] items)
        {
            this.LockRefresh = true;

            this.selectAllItem = this.ShowAllValue ? new StiComboBoxItem(StiLocHelper.LocAll) : null;

            this.ComboBoxControl.BeginUpdate();
            this.ComboBoxControl.Items.Clear();
            if (this.selectAllItem != null)
                this.ComboBoxControl.Items.Add(this.selectAllItem);
            this.ComboBoxControl.Items.AddRange(items);
            this.ComboBoxControl.EndUpdate();

            // With no "All" entry the first item's filter is applied by the default selection.
            if (!this.ShowAllValue)
                this.LockRefresh = false;

            this.SetDefaultSelection(false);

            this.IsFirstInitialized = true;
            this.LockRefresh = false;
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            this.IsDefaultStateInit = true;

            if (lockRefresh)
                this.LockRefresh = true;

            if (this.ComboBoxControl.SelectedItem == null && this.ComboBoxControl.Items.Count > 0)
                this.ComboBoxControl.SelectedIndex = 0;

            this.UpdateSelectionProps();

            if (lockRefresh)
                this.LockRefresh = false;

            this.IsDefaultStateInit = false;
        }

        protected override bool IsAllItemsSelected()
        {
            return this.ComboBoxControl.SelectedItem == null || this.ComboBoxControl.SelectedItem == this.selectAllItem;
        }

        public override void CreateChild()
        {
            this.Child = new System.Windows.Forms.ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                BackColor = this.GetColorCollection().BackColor,
                ForeColor = this.GetColorCollection().ForeColor
            };

            if (this.Element is IStiControlElement controlElement)
                this.Child.Font = StiDashboardStyleHelper.GetFont(controlElement);

            this.Controls.Add(this.Child);

            this.ComboBoxControl.SelectedIndexChanged += this.ComboBoxControl_SelectedIndexChanged;
        }

        public override void DisposeChild()
        {
            base.DisposeChild();

            if (this.ComboBoxControl != null)
                this.ComboBoxControl.SelectedIndexChanged -= this.ComboBoxControl_SelectedIndexChanged;
        }

        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == this.Element && this.ComboBoxControl != null)
            {
                this.ComboBoxControl.BackColor = this.GetColorCollection().BackColor;
                this.ComboBoxControl.ForeColor = this.GetColorCollection().ForeColor;
            }
        }

        public override void RefreshFilter()
        {
            if (this.LockRefresh)
                return;

            try
            {
                this.LockRefresh = true;

                var keyMeter = StiComboBoxHelper.GetKeyMeterExpression(this.ComboBoxElement);
                if (keyMeter == null)
                    return;

                if (this.IsAllItemsSelected())
                {
                    this.ComboBoxElement.UserFilters = new List<StiDataFilterRule>();
                }
                else
                {
                    var value = ((StiComboBoxItem)this.ComboBoxControl.SelectedItem).Value;
                    this.ComboBoxElement.UserFilters = StiDataFilterCreator.CreateEqualBasedOnValue(value, keyMeter, this.ComboBoxElement).ToList();
                }

                this.RefreshAllChilds();
                this.RefreshViewerData();
            }
            finally
            {
                this.LockRefresh = false;
            }
        }

        private void UpdateSelectionProps()
        {
            if (this.ComboBoxElement == null)
                return;

            var item = this.ComboBoxControl.SelectedItem as StiComboBoxItem;
            this.ComboBoxElement.SelectedValue = item?.Value;
            this.ComboBoxElement.SelectedKey = item?.Value != null ? item.Value.ToString() : string.Empty;
            this.ComboBoxElement.SelectedLabel = item?.Label;
            this.ComboBoxElement.SelectedIndex = this.ComboBoxControl.SelectedIndex;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.DisposeChild();

            base.Dispose(disposing);
        }
        #endregion

        #region Handlers
        private void ComboBoxControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateSelectionProps();
            this.StartRefreshingFilter();
        }
        #endregion

        public StiOneComboBoxElementControl(IStiElement element)
            : base(element)
        {
        }
    }
}
