/*
 * Fills the picker's list with a localized no-function entry first, followed by the name of each
 * enabled aggregate function service, so the first item is always the no-function choice; up to 20
 * items show at once in the drop-down.
 */
using System.ComponentModel;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Wizards
{
	[ToolboxItem(false)]
	internal class StiAggregateFunctionsPickerColumn : StiBasePickerColumn
	{
		protected override void FillComboBoxItems()
		{
            ComboBox.MaxDropDownItems = 20;
            ComboBox.Items.Clear();
            ComboBox.Items.Add(StiLocalization.Get("Wizards", "NoFunction"));

            foreach (StiAggregateFunctionService fs in StiOptions.Services.AggregateFunctions.Where(s => s.ServiceEnabled))
            {
                ComboBox.Items.Add(fs.ServiceName);
            }
        }
	}
}
