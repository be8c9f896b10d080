/*
 * Supplies the drop-down editor for a chart labels value-type property. It lists the enum's names
 * except BubbleValue when the chart has no bubble series and StackedValue when it has no stacked
 * bar, column or line series, and preselects the current value. After the drop-down closes it maps
 * the chosen text back to an enum value, or returns the incoming value unchanged if the edit was
 * cancelled or nothing matches.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Base;
using System.Linq;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing.Design;

namespace Stimulsoft.Report.Chart.Design
{
	public class StiChartLabelValueTypeEditor : StiEnumEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || context.Instance == null || provider == null) return null;
			var seriesLabels = context.Instance as StiSeriesLabels;
			var chart = seriesLabels.Chart as StiChart;
			// These two flags decide which series-specific value types the list offers.
			var isBubbleExists = chart.Series.ToList().Exists(s => s is StiBubbleSeries);
			var isStackedExists  = chart.Series.ToList().Exists(s => s is StiStackedBarSeries || s is StiStackedColumnSeries || s is StiStackedBaseLineSeries);



            // Cancel starts true; if it is still true once the drop-down closes, the original
            // value is returned unchanged.
            Cancel = true;
			Editor = GetEditor(provider);
			string propName = context.PropertyDescriptor.Name;
			object component = context.Instance;

			var list = new StiUITypeEditor.DoubleBufferedListBox(this);
			int selectedIndex = -1;
			Type type = context.PropertyDescriptor.PropertyType;
            var values = Enum.GetValues(type);
            var names = GetNames(type);

            int indexer = 0;
            // Filtered-out values are skipped without adding an item, so list positions can differ
            // from enum positions; indexer counts only the added items.
            for (int index = 0; index < values.Length; index++)
            {
                object enumValue = values.GetValue(index);
                if (enumValue is StiSeriesLabelsValueType)
                {
                    var en = (StiSeriesLabelsValueType) enumValue;
                    if (en == StiSeriesLabelsValueType.BubbleValue && !isBubbleExists) continue;
                    if (en == StiSeriesLabelsValueType.StackedValue && !isStackedExists) continue;

                    list.Items.Add(names[index]);
                
                    if (value != null)
                    {
                        // Matching is by enum name, so the current value is found even if it
                        // arrives boxed as a different object.
                        if (Enum.GetName(type, enumValue) == Enum.GetName(type, value))
                            selectedIndex = indexer;

                        indexer++;
                    }
                }
            }

            list.Width = GetTotalWidth(list);
			list.Height = GetTotalHeight(list);
			if (selectedIndex < list.Items.Count)
				list.SelectedIndex = selectedIndex;

			list.DoubleClick += new EventHandler(ListBox_DoubleClick);
			list.Click += new EventHandler(ListBox_DoubleClick);
			list.MeasureItem += new MeasureItemEventHandler(this.ListBox_MeasureItem);
			list.MouseMove += new MouseEventHandler(ListBox_MouseMove);
			list.MouseLeave += new EventHandler(ListBox_MouseLeave);
			Editor.DropDownControl(list);

			if (this.Cancel) return value;
            var item = list.SelectedItem as string;
            // The selected text is searched in names, and the value at the same index in values is
            // returned.
            for (int index = 0; index < values.Length; index++)
            {
                string name = names[index];
                if (name == item) 
                    return values.GetValue(index);
            }

            return value;
        }
	}
}
