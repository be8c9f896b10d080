/*
 * Property editors for chart elements: two open separate forms and two show drop-down lists. The
 * conditions editor shows a modal form owned by the designer, and the constant-lines editor shows
 * its form through StiPropertiesPanelHelper. After the form closes, each returns the collection
 * read back from the element. The label position and label style editors build owner-drawn lists,
 * measure them, preselect the current value and open them through the inherited editor service.
 * They then convert the chosen row back into an enum value, and "-" rows act as separators that
 * leave the value unchanged.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Panels;
#endregion

namespace Stimulsoft.Dashboard.Design.Components
{
    public class StiChartConditionsEditor : UITypeEditor
    {
        #region Methods.override
        /// <summary>
        /// Modal is reported only when there is an instance to edit; otherwise the base class
        /// decides.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The instance is taken as a StiChartElement, and its report may be null, so the owner
            // lookup below is null-conditional at every step.
            var element = context.Instance as StiChartElement;
            var report = element?.Report;

            using (var form = new Editors.Chart.StiChartElementConditionEditorForm(element))
            {
                // Registering the form as owned by the designer control, when one exists, ties the
                // dialog to the designer window.
                report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.ShowDialog();
            }

            // The form is expected to change the element directly, so the property value is read
            // back from ChartConditions rather than taken from the dialog.
            return element.ChartConditions;
        }

        #endregion
    }

    public class StiChartConstantLinesEditor : UITypeEditor
    {
        #region Methods.override
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var element = context.Instance as StiChartElement;
            // For any instance that is not a chart element, editing is left to the base
            // UITypeEditor.
            if (element == null) 
                return base.EditValue(context, provider, value);

            StiPropertiesPanelHelper.ShowAtGrid(new Editors.Chart.StiChartConstantLinesEditorForm(element), element, null, true, false);
            // Whatever the form left in ConstantLines becomes the property's new value.
            return element.ConstantLines;
        }
        #endregion
    }

    public class StiChartLabelsPositionEditor : StiUITypeEditor
    {
        #region Properties
        StiChartLabels component;

        private static string LocEditStyles => Loc.Get("Report", "EditStyles");
        #endregion


        #region Methods
        /// <summary>
        /// Items equal to "-" are drawn as a separator line instead of text; every other item is
        /// drawn as its string.
        /// </summary>
        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            var sitem = GetItemText(sender, e);

            if (sitem == "-")
            {
                DrawBackground(e);
                DrawSeparator(e);
                return;
            }

            DrawBackground(e);
            DrawText(e, sitem);
        }

        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index == -1) return;

            var listBox = sender as ListBox;
            var item = listBox.Items[e.Index];

            if (item != null)
            {
                var itemSize = MeasureItem(listBox, item);
                e.ItemHeight = itemSize.Height;
            }
        }

        /// <summary>
        /// A single click or double click clears Cancel and closes the drop-down, which commits the
        /// selected row.
        /// </summary>
        protected override void ListBox_DoubleClick(object sender, EventArgs e)
        {
            Cancel = false;
            Editor.CloseDropDown();
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null ||
                context.Instance == null ||
                provider == null) return null;

            Cancel = false;
            Editor = GetEditor(provider);

            // The edited object comes from GetComponent, and the editor gives up with null when it
            // is not a StiChartLabels.
            this.component = GetComponent(context) as StiChartLabels;
            if (this.component == null) return null;

            var listBox = new DoubleBufferedListBox(this);

            var index = -1;

            // GetAcceptableValues may return a mix of StiChartLabelsPosition values and plain
            // strings; the strings are kept as they are.
            var items = StiChartLabelsPositionConverter.GetAcceptableValues(context, true).ToArray();

            for (var i = 0; i < items.Length; i++)
            {
                if (items[i] is not string)
                {
                    // The match against the current value must happen before the entry is
                    // overwritten with its text, or the enum comparison would no longer be
                    // possible.
                    if (value.Equals(items[i]))
                    {
                        index = i;
                    }

                    items[i] = StiChartLabelsPositionConverter.ConvertPositionToString((StiChartLabelsPosition)items[i]);
                }
            }


            // If no entry equals the current value, index stays -1 and the list opens with nothing
            // selected.
            listBox.Items.AddRange(items);
            listBox.Size = MeasureAllItems(listBox);
            listBox.SelectedIndex = index;

            listBox.DoubleClick += ListBox_DoubleClick;
            listBox.Click += ListBox_DoubleClick;
            listBox.DrawItem += ListBox_DrawItem;
            listBox.MeasureItem += ListBox_MeasureItem;
            listBox.MouseMove += ListBox_MouseMove;
            listBox.MouseLeave += ListBox_MouseLeave;

            Editor.DropDownControl(listBox);
            if (Cancel) return value;


            var sitem = listBox.SelectedItem as string;
            // Choosing a separator row leaves the property unchanged.
            if (sitem == "-") return value;

            // The text shown is turned back into a position by the same converter that produced
            // it.
            return StiChartLabelsPositionConverter.ConvertStringToPosition(sitem);
        }

        /// <summary>
        /// Returns the item's string, or null when the index is negative.
        /// </summary>
        protected override string GetItemText(object sender, DrawItemEventArgs e)
        {
            var list = sender as ListBox;
            var item = e.Index >= 0 ? list.Items[e.Index] : null;
            return item?.ToString();
        }

        /// <summary>
        /// Separator rows add their fixed small height while text rows add their measured height;
        /// for example, text rows of 14 and 16 with 12 added plus one separator row give 26 + 28 +
        /// StiScaleUI.I3.
        /// </summary>
        private Size MeasureAllItems(ListBox listBox)
        {
            int height = 0;
            int width = 0;

            using (var g = Graphics.FromHwnd(listBox.Handle))
            using (var font = new Font("Arial", 8f))
            {
                foreach (var item in listBox.Items)
                {
                    var size = MeasureItem(item, g, font);
                    height += size.Height;
                    width = Math.Max(width, size.Width);
                }
            }

            return new Size(width, height);
        }

        private static Size MeasureItem(ListBox listBox, object item)
        {
            using (var g = Graphics.FromHwnd(listBox.Handle))
            using (var font = new Font("Arial", 8f))
            {
                return MeasureItem(item, g, font);
            }
        }

        private static Size MeasureItem(object item, Graphics g, Font font)
        {
            var text = item?.ToString();
            // A separator row gets a fixed StiScaleUI.I3 by StiScaleUI.I3 size instead of a
            // measured one.
            if (text == "-") return new Size(StiScaleUI.I3, StiScaleUI.I3);

            var size = g.MeasureString(text, font).ToSize();
            size.Height += StiScaleUI.XXI(12);

            return size;
        }
        #endregion
    }

    public class StiChartLabelsStyleEditor : StiUITypeEditor
    {
        #region Fields
        private StiChartLabels chartLabels;
        #endregion

        #region Methods
        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            var sitem = GetItemText(sender, e);

            if (sitem == "-")
            {
                DrawBackground(e);
                DrawSeparator(e);
                return;
            }

            DrawBackground(e);
            DrawText(e, sitem);
        }

        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index == -1) return;

            var listBox = sender as ListBox;
            var item = listBox.Items[e.Index];

            if (item != null)
            {
                var itemSize = MeasureItem(listBox, item);
                e.ItemHeight = itemSize.Height;
            }
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null ||
                context.Instance == null ||
                provider == null) return null;

            Cancel = false;
            Editor = GetEditor(provider);

            // Unlike the position editor, the object is taken straight from context.Instance.
            chartLabels = context.Instance as StiChartLabels;
            if (chartLabels == null) return null;

            var listBox = new DoubleBufferedListBox(this);

            var count = 0;
            var index = -1;

            // All StiChartLabelsStyle values are offered, except that CategoryPercentOfTotal and
            // PercentOfTotal appear only for pie, 3D pie and doughnut charts.
            foreach (StiChartLabelsStyle groupType in typeof(StiChartLabelsStyle).GetEnumValues())
            {
                if (chartLabels.Element.IsPieChart || chartLabels.Element.IsPie3dChart || chartLabels.Element.IsDoughnutChart ||
                    (groupType != StiChartLabelsStyle.CategoryPercentOfTotal && groupType != StiChartLabelsStyle.PercentOfTotal))
                {
                    listBox.Items.Add(groupType);

                    // The current style is compared with chartLabels.Style rather than with value.
                    if (chartLabels.Style == groupType)
                        index = count;

                    // count tracks positions in the list, not in the enum, because skipped styles
                    // add no rows; for example, if one style before the current one is skipped,
                    // the current style's row index is one lower than its enum position.
                    count++;
                }
            }

            listBox.Size = MeasureAllItems(listBox);
            listBox.SelectedIndex = index;

            listBox.DoubleClick += ListBox_DoubleClick;
            listBox.Click += ListBox_DoubleClick;
            listBox.DrawItem += ListBox_DrawItem;
            listBox.MeasureItem += ListBox_MeasureItem;
            listBox.MouseMove += ListBox_MouseMove;
            listBox.MouseLeave += ListBox_MouseLeave;

            Editor.DropDownControl(listBox);
            if (Cancel) return value;


            // Only an enum item is returned; with no selection the incoming value is kept.
            if (listBox.SelectedItem is StiChartLabelsStyle)
                return (StiChartLabelsStyle)listBox.SelectedItem;

            return value;
        }

        protected override string GetItemText(object sender, DrawItemEventArgs e)
        {
            var list = sender as ListBox;
            var item = e.Index >= 0 ? list.Items[e.Index] : null;
            return GetItemText(item);
        }

        private string GetItemText(object item)
        {
            if (item is StiChartLabelsStyle)
            {
                // The lookup key is "StiChartLabelsStyle" followed by the enum name, and the key
                // itself is shown when no localized text is found.
                var text = $"StiChartLabelsStyle{item}";
                return StiLocalization.Get("PropertyEnum", text, false) ?? text;
            }

            return "";
        }

        private Size MeasureAllItems(ListBox listBox)
        {
            int height = 0;
            int width = 0;

            using (var g = Graphics.FromHwnd(listBox.Handle))
            using (var font = new Font("Arial", 8f))
            {
                foreach (var item in listBox.Items)
                {
                    var size = MeasureItem(item, g, font);
                    height += size.Height;
                    width = Math.Max(width, size.Width);
                }
            }

            return new Size(width, height);
        }

        private Size MeasureItem(ListBox listBox, object item)
        {
            using (var g = Graphics.FromHwnd(listBox.Handle))
            using (var font = new Font("Arial", 8f))
            {
                return MeasureItem(item, g, font);
            }
        }

        private Size MeasureItem(object item, Graphics g, Font font)
        {
            // Measures the displayed localized text rather than the enum name, so widths fit what
            // is actually drawn.
            string text = GetItemText(item);
            if (text == "-") return new Size(StiScaleUI.I3, StiScaleUI.I3);

            var size = g.MeasureString(text, font).ToSize();
            size.Height += StiScaleUI.XXI(12);

            return size;
        }
        #endregion
    }
}
