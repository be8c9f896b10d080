/*
 * Narrows a variable's list of dialog items to the items whose value matches the current value of
 * its binding variable. This happens only when that binding variable is hidden from the parameters
 * panel.
 */
#region Usings
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Win.Parameters;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
#endregion

namespace Stimulsoft.Report.Win.Parameters
{
    public static class StiFilterDialogInfoHelper
    {
        // Filter values from hidden variables
        public static List<StiDialogInfoItem> FilterByHiddenBindingVariable(StiReport report, StiVariable variable, List<StiDialogInfoItem> list)
        {
            var bv = variable?.DialogInfo?.BindingVariable;
            // Without a binding name, the incoming list instance is returned untouched.
            if (string.IsNullOrWhiteSpace(bv?.Name))
                return list;

            var realBinding = report.Dictionary.Variables[bv.Name];
            // A binding variable missing from the dictionary yields null, and null == false is
            // false, so the list stays unfiltered.
            if (realBinding?.ShowOnParametersPanel == false)
            {
                var objVal = report[bv.Name];
                var key = objVal?.ToString();
                // Matching compares strings and looks only at the first ValueBinding entry. For
                // example, a hidden Country set to "US" keeps the items bound to "US". Items with
                // no binding match only a null value.
                return list.Where(item => item.ValueBinding.FirstOrDefault()?.ToString() == key).ToList();
            }

            return list;
        }
    }
}
