/*
 * Shows a drop-down list with three legend visibility choices, Always, Auto and False, and writes
 * the chosen one straight into the chart legend's Visibility. The inherited StiUITypeEditor
 * supplies the editor service and the item drawing and mouse handlers, and this class wires them
 * to the list box. The shared Cancel flag is set to true before the list opens, and only a click
 * on the list clears it, so closing the drop-down any other way leaves the legend unchanged. After
 * a choice, the grid receives the legend's Visible value rather than the enum.
 */
namespace Stimulsoft.Dashboard.Design.Components
{
    using Stimulsoft.Base;
    using Stimulsoft.Base.Design;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Dashboard.Components.Chart;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;


    /// <summary>
    /// Represents the editor for which a modal dialog can be displayed to edit a property value.
    /// </summary>
    public class StiChartLegendVisibleEditor : StiUITypeEditor
    {
        #region Fields
        /// <summary>
        /// These indexes must match the order in which the three captions are added to the list box
        /// in EditValue, because both preselection and reading the choice rely on them.
        /// </summary>
        private const int IndexAlwaysValue = 0;
        private const int IndexAutoValue = 1;
        private const int IndexFalseValue = 2;
        #endregion

        #region Properties
        /// <summary>
        /// When the property grid is not localizable, fixed English captions are used instead of
        /// the localization lookup.
        /// </summary>
        private string LocAlways => StiPropertyGridOptions.Localizable ? Loc.GetMain("Always") : "Always";

        private string LocAuto => StiPropertyGridOptions.Localizable ? Loc.GetMain("Auto") : "Auto";

        private string LocFalse => StiPropertyGridOptions.Localizable ? Loc.Get("PropertyEnum", "boolFalse") : "False";
        #endregion

        #region Event Handlers
        /// <summary> Calculates the height and width of an item in an owner-drawn list box. </summary>
        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Index is -1 when there is no item to measure, so nothing is set.
            if (e.Index == -1) return;

            e.ItemWidth = this.GetTotalWidth();
            // The height is one cell plus a step of padding above and below, so with CellSize 16
            // and CellStep 2 an item is 20 high.
            e.ItemHeight = this.CellSize + this.CellStep * 2;
        }

        /// <summary> Double Click on the ListBox </summary>
        protected override void ListBox_DoubleClick(object sender, EventArgs e)
        {
            // Clearing Cancel here tells EditValue, once DropDownControl returns, to apply the
            // selected index. Click is wired to this same handler, so a single click commits.
            this.Cancel = false;
            this.Editor.CloseDropDown();
        }
        #endregion

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by the
        /// <see cref="T:System.Drawing.Design.UITypeEditor">UITypeEditor.GetEditStyle</see> method
        /// </summary> 
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext">ITypeDescriptorContext</see> 
        /// that can be used to gain additional context information. </param>
        /// <param name="provider">An object that can be used to obtain services.</param>
        /// <param name="value">The object to edit.</param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, an instance or a service provider there is nothing to edit, and
            // null is returned.
            if (context == null || context.Instance == null || provider == null) return null;
            // Cancel stays true unless the click handler runs, so pressing Escape or clicking
            // outside returns the original value.
            this.Cancel = true;
            this.Editor = this.GetEditor(provider);

            var propertyName = context.PropertyDescriptor.Name;
            var legend = context.Instance as StiChartLegend;

            var listbox = new DoubleBufferedListBox(this);
            var item = -1;

            listbox.Items.Add(this.LocAlways);
            listbox.Items.Add(this.LocAuto);
            listbox.Items.Add(this.LocFalse);

            // If Visibility matches none of the three values, item stays -1 and the list opens
            // with nothing selected.
            if (legend.Visibility == StiLegendVisibility.Always)
                item = IndexAlwaysValue;
            if (legend.Visibility == StiLegendVisibility.Auto)
                item = IndexAutoValue;
            else if (legend.Visibility == StiLegendVisibility.False)
                item = IndexFalseValue;

            listbox.Width = this.GetTotalWidth();
            listbox.Height = this.GetTotalHeight(listbox);

            listbox.SelectedIndex = item;
            listbox.DoubleClick += this.ListBox_DoubleClick;
            listbox.Click += this.ListBox_DoubleClick;
            listbox.DrawItem += this.ListBox_DrawItem;
            listbox.MeasureItem += this.ListBox_MeasureItem;
            listbox.MouseMove += this.ListBox_MouseMove;
            listbox.MouseLeave += this.ListBox_MouseLeave;

            // This call blocks until the drop-down closes.
            this.Editor.DropDownControl(listbox);

            if (this.Cancel) return value;

            var selectedStr = listbox.SelectedItem?.ToString();

            // Each branch sets Visibility on the legend object itself and then returns its Visible
            // property as the grid value.
            if (listbox.SelectedIndex == IndexAlwaysValue)
            {
                legend.Visibility = StiLegendVisibility.Always;
                return legend.Visible;
            }
            if (listbox.SelectedIndex == IndexAutoValue)
            {
                legend.Visibility = StiLegendVisibility.Auto;
                return legend.Visible;
            }
            if (listbox.SelectedIndex == IndexFalseValue)
            {
                legend.Visibility = StiLegendVisibility.False;
                return legend.Visible;
            }

            // This is reached when nothing was selected, for example when item was -1 and the user
            // clicked empty space.
            return value;
        }

        private int GetTotalWidth()
        {
            // The width is six cells with their steps plus one final step, so CellSize 16 and
            // CellStep 2 gives 18 × 6 + 2 = 110.
            return (this.CellSize + this.CellStep) * 6 + this.CellStep;
        }

        private int GetTotalHeight(ListBox listBox)
        {
            // At most 12 rows are shown, so the three items here give 3 × ItemHeight.
            return (Math.Min(listBox.Items.Count, 12)) * listBox.ItemHeight;
        }
    }
}
