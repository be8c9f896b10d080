/*
 * Offers a drop-down list of series label value types, with an Auto entry that stands for no
 * value. The list holds every enum member except Weight and Tag, sorted by its localized caption,
 * and the current value is preselected. A click or double-click closes the list, and the type of
 * the selected item is returned, with null for Auto.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Dashboard.Design.Components
{
    public class StiChartSeriesLabelsValueTypeEditor : UITypeEditor
    {
        private class Item
        {
            public StiSeriesLabelsValueType? Type { get; }
            public override string ToString()
            {
                // A null Type is shown as the localized Auto caption, and any other value is shown
                // through an enum key built from the type name.
                return Type.HasValue ? Loc.GetEnum($"StiSeriesLabelsValueType{Type.Value}") : Loc.GetMain("Auto");
            }
            public Item(StiSeriesLabelsValueType? type)
            {
                Type = type;
            }
        }

        /// <summary>
        /// This field is stored in EditValue so that OnDoubleClick can close the same drop-down.
        /// </summary>
        private IWindowsFormsEditorService edSvc;

        internal void OnDoubleClick(object sender, EventArgs e)
        {
            edSvc.CloseDropDown();
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return context == null || context.Instance == null ? base.GetEditStyle(context) : UITypeEditorEditStyle.DropDown;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            var v = (StiSeriesLabelsValueType?)value;

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // Sorting happens after the Items are created because the order follows the localized
            // ToString text, not the enum order.
            var colors = Enum.GetValues(typeof(StiSeriesLabelsValueType))
                .Cast<StiSeriesLabelsValueType>()
                .ToList()
                .Where(c => c != StiSeriesLabelsValueType.Weight && c != StiSeriesLabelsValueType.Tag)
                .Select(c => new Item(c))
                .OrderBy(c => c.ToString())
                .ToArray();

            var listBox = new StiListBox
            {
                BorderStyle = BorderStyle.None,
                Width = StiScaleUI.XXI(200d)
            };

            listBox.Items.Add(new Item(null));
            listBox.Items.AddRange(colors);
            // The height fits every item with no scrolling, counting the Auto entry through the
            // +1.
            listBox.Height = listBox.ItemHeight * (colors.Count() + 1);

            var num = 0;
            foreach (var item in colors)
            {
                if (item.Type == v)
                {
                    // The +1 skips the Auto entry at index 0.
                    listBox.SelectedIndex = num + 1;
                    break;
                }
                num++;
            }

            // A null value selects Auto. A value that is not in the list, such as Weight, leaves
            // nothing selected.
            if (listBox.SelectedIndex == -1 && !v.HasValue)
            {
                listBox.SelectedIndex = 0;
            }

            listBox.DoubleClick += OnDoubleClick;
            listBox.Click += OnDoubleClick;

            edSvc.DropDownControl(listBox);

            // If nothing is selected after the drop-down closes, null is returned, which stands
            // for Auto.
            return (listBox.SelectedItem as Item)?.Type;
        }
    }
}
