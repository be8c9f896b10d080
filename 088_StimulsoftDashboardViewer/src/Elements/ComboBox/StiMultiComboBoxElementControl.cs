using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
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
    /// Multi-selection combo box filter: picking an item in the drop-down toggles its check mark;
    /// the checked items filter the other elements. All checked means no filter.
    /// </summary>
    [ToolboxItem(false)]
    public class StiMultiComboBoxElementControl : StiComboBoxElementControl
    {
        #region Properties
        private System.Windows.Forms.ComboBox ComboBoxControl => this.Child as System.Windows.Forms.ComboBox;

        private List<StiComboBoxItem> OriginItems { get; set; } = new List<StiComboBoxItem>();
        #endregion

        #region Methods
        protected override void RefreshChildControl(StiComboBoxItem[] items)
        {
            this.LockRefresh = true;

            this.OriginItems = items.ToList();

            this.ComboBoxControl.BeginUpdate();
            this.ComboBoxControl.Items.Clear();
            this.ComboBoxControl.Items.AddRange(items);
            this.ComboBoxControl.EndUpdate();

            this.SetDefaultSelection(false);

            this.IsFirstInitialized = true;
            this.LockRefresh = false;
        }

        /// <summary>
        /// Checks every item, or only the first MaxSelectedItems items when a cap is set.
        /// </summary>
        public override void SetDefaultSelection(bool lockRefresh)
        {
            this.IsDefaultStateInit = true;

            if (lockRefresh)
                this.LockRefresh = true;

            for (var index = 0; index < this.OriginItems.Count; index++)
                this.OriginItems[index].Checked = this.MaxSelectedItems <= 0 || index < this.MaxSelectedItems;

            this.UpdateSelectionProps();

            if (lockRefresh)
                this.LockRefresh = false;

            this.IsDefaultStateInit = false;
        }

        protected override bool IsAllItemsSelected() => this.OriginItems.All(i => i.Checked);

        public override void CreateChild()
        {
            this.Child = new System.Windows.Forms.ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                DrawMode = DrawMode.OwnerDrawFixed,
                FormattingEnabled = true,
                BackColor = this.GetColorCollection().BackColor,
                ForeColor = this.GetColorCollection().ForeColor
            };

            if (this.Element is IStiControlElement controlElement)
                this.Child.Font = StiDashboardStyleHelper.GetFont(controlElement);

            this.Controls.Add(this.Child);

            this.ComboBoxControl.Format += this.ComboBoxControl_Format;
            this.ComboBoxControl.DrawItem += this.ComboBoxControl_DrawItem;
            this.ComboBoxControl.SelectionChangeCommitted += this.ComboBoxControl_SelectionChangeCommitted;
        }

        public override void DisposeChild()
        {
            base.DisposeChild();

            if (this.ComboBoxControl != null)
            {
                this.ComboBoxControl.Format -= this.ComboBoxControl_Format;
                this.ComboBoxControl.DrawItem -= this.ComboBoxControl_DrawItem;
                this.ComboBoxControl.SelectionChangeCommitted -= this.ComboBoxControl_SelectionChangeCommitted;
            }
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

                var columnName = StiComboBoxHelper.GetKeyMeterExpression(this.ComboBoxElement);
                if (columnName == null)
                    return;

                if (this.IsAllItemsSelected())
                {
                    this.ComboBoxElement.UserFilters = new List<StiDataFilterRule>();
                }
                else if (this.OriginItems.All(i => !i.Checked))
                {
                    this.ComboBoxElement.UserFilters = new StiDataFilterRule(columnName, StiDataFilterCondition.IsAlwaysFalse).ToList();
                }
                else
                {
                    this.ComboBoxElement.UserFilters = this.OriginItems
                        .Where(i => i.Checked && i.Value != null)
                        .Select(i => StiDataFilterCreator.CreateEqualBasedOnValue(i.Value, columnName, this.ComboBoxElement))
                        .ToList();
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

            var separator = Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator + " ";
            var checkedItems = this.OriginItems.Where(i => i.Checked).ToList();

            this.ComboBoxElement.SelectedValue = checkedItems.Count > 1
                ? checkedItems.Select(i => i.Value).ToArray()
                : checkedItems.FirstOrDefault()?.Value;
            this.ComboBoxElement.SelectedKey = this.IsAllItemsSelected()
                ? "ListAll()"
                : checkedItems.Count == 0 ? "ListNone()" : $"List({string.Join(separator, checkedItems.Select(i => $"{i.Value}"))})";
            this.ComboBoxElement.SelectedLabel = string.Join(separator, checkedItems.Select(i => i.Label));
            this.ComboBoxElement.SelectedIndex = checkedItems.Any() ? this.OriginItems.IndexOf(checkedItems.First()) : -1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.DisposeChild();

            base.Dispose(disposing);
        }
        #endregion

        #region Handlers
        private void ComboBoxControl_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.ListItem is StiComboBoxItem item)
                e.Value = (item.Checked ? "\u2611 " : "\u2610 ") + item.Label;
        }

        /// <summary>
        /// The drop-down's items are drawn with their check marks; the closed box reads the checked items' labels.
        /// </summary>
        private void ComboBoxControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            var text = (e.State & DrawItemState.ComboBoxEdit) != 0 ? this.ComboBoxElement.SelectedLabel : this.ComboBoxControl.GetItemText(this.ComboBoxControl.Items[e.Index]);
            TextRenderer.DrawText(e.Graphics, text, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

        private void ComboBoxControl_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!(this.ComboBoxControl.SelectedItem is StiComboBoxItem item))
                return;

            if (!item.Checked && this.MaxSelectedItems > 0 && this.OriginItems.Count(i => i.Checked) >= this.MaxSelectedItems)
                return;

            item.Checked = !item.Checked;
            this.UpdateSelectionProps();
            this.ComboBoxControl.Items[this.ComboBoxControl.SelectedIndex] = item;

            this.StartRefreshingFilter();
        }
        #endregion

        public StiMultiComboBoxElementControl(IStiElement element)
            : base(element)
        {
        }
    }
}
