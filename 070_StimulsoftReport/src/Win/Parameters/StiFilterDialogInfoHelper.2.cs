/*
 * Narrows dialog list items to those that match the current value of a hidden binding variable. It
 * also defines a small range holder that renders as a label followed by its bounds.
 */
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Functions;

namespace Stimulsoft.Report.Win.Parameters
{
    /// <summary>
    /// Holds a labelled From/To pair. For example, Value null, From 1 and To 5 render as " [1 -
    /// 5]".
    /// </summary>
    class StiDialogInfoRange
    {
        #region Properties
        public object From { get; set; }

        public object To { get; set; }

        public string Value { get; set; }
        #endregion

        #region Methods
        public override string ToString()
        {
            return $"{Value ?? string.Empty} [{From} - {To}]";
        }
        #endregion

        #region Constructors
        public StiDialogInfoRange(object from, object to, string value)
        {
            this.From = from;
            this.To = to;
            this.Value = value;
        }
        #endregion
    }

    public static class StiFilterDialogInfoHelper
    {
        #region Methods
        /// <summary>
        /// Returns the same list instance unless the binding variable exists in the dictionary and
        /// is hidden from the parameters panel. Only then is a new filtered list built.
        /// </summary>
        public static List<StiDialogInfoItem> FilterByHiddenBindingVariable(StiReport report, StiVariable variable, List<StiDialogInfoItem> list)
        {
            var bindingVariable = variable?.DialogInfo?.BindingVariable;
            if (string.IsNullOrWhiteSpace(bindingVariable?.Name)) return list;

            var bindingVariableDict = report.Dictionary.Variables[bindingVariable.Name];

            if (bindingVariableDict != null && !bindingVariableDict.ShowOnParametersPanel)
            {
                var key = report[bindingVariable.Name]?.ToString();

                // Compares each item's first binding value with the report's current value, as
                // strings. When that value is null, items with no binding values match.
                return list.Where(item => item.ValueBinding.FirstOrDefault()?.ToString() == key).ToList();
            }

            return list;
        }
        #endregion
    }
}
