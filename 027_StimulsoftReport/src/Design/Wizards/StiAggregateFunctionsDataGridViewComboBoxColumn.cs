/*
 * A grid column whose drop-down offers a localized no-function entry first, then the names of
 * enabled aggregate function services, showing up to 20 at a time and storing the chosen name as a
 * string.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Wizards
{
    [ToolboxItem(false)]
    internal sealed class StiAggregateFunctionsDataGridViewComboBoxColumn : DataGridViewComboBoxColumn
    {
        public StiAggregateFunctionsDataGridViewComboBoxColumn()
        {
            MaxDropDownItems = 20;

            // The no-function entry always stays at index zero, ahead of the service names.
            var services = new List<string> { 
                StiLocalization.Get("Wizards", "NoFunction") 
            };
            services.AddRange(StiOptions.Services.AggregateFunctions.Where(s => s.ServiceEnabled).Select(s => s.ServiceName));

            DataSource = services;
            ValueType = typeof(string);
        }
    }
}
