#region Usings
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
#endregion

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Reads and sets the variables which are requested from the user: their items, values and labels.
    /// A value set here is the value of the variable while the report runs (report[name]), which the parser
    /// reads before the dictionary; the label of a variable is kept as report["Name.Label"].
    /// </summary>
    public static class StiVariableHelper
    {
        #region Consts
        private const string LabelSuffix = ".Label";
        #endregion

        #region Methods.Items
        /// <summary>
        /// Reads the items of each request-from-user variable whose items come from columns; the data
        /// sources must be connected.
        /// </summary>
        public static void FillItemsOfVariables(StiReport report)
        {
            foreach (StiVariable variable in report.Dictionary.Variables)
            {
                if (variable.RequestFromUser)
                    RefreshDialogInfo(report, variable);
            }
        }

        /// <summary>
        /// Reads the items of the variable again from the rows of its keys column, when its items come from
        /// columns: one item a distinct key, with the text of the values column, the state of the checked
        /// column and the values of the binding column of all its rows. Without connected data the items stay.
        /// </summary>
        public static void RefreshDialogInfo(StiReport report, StiVariable variable)
        {
            var info = variable.DialogInfo;
            if (info.ItemsInitializationType != StiItemsInitializationType.Columns || string.IsNullOrWhiteSpace(info.KeysColumn)) return;

            var dataSource = StiDataColumn.GetDataSourceFromDataColumn(report.Dictionary, info.KeysColumn);
            if (dataSource == null || !dataSource.IsConnected) return;

            var keys = new List<string>();
            var values = new List<string>();
            var states = new List<bool>();
            var bindings = new List<List<object>>();
            var indexes = new Dictionary<string, int>();
            var useBinding = info.BindingValue && !string.IsNullOrWhiteSpace(info.BindingValuesColumn);

            var position = dataSource.Position;
            try
            {
                for (var row = 0; row < dataSource.Count; row++)
                {
                    dataSource.Position = row;

                    var key = StiDialogInfo.KeyToString(GetColumnValue(report, info.KeysColumn));
                    if (!indexes.TryGetValue(key, out var index))
                    {
                        index = keys.Count;
                        indexes[key] = index;
                        keys.Add(key);
                        values.Add(string.IsNullOrWhiteSpace(info.ValuesColumn) ? string.Empty : GetColumnValue(report, info.ValuesColumn)?.ToString() ?? string.Empty);
                        states.Add(string.IsNullOrWhiteSpace(info.CheckedColumn) || StiValueHelper.TryToBool(GetColumnValue(report, info.CheckedColumn)));
                        bindings.Add(new List<object>());
                    }

                    if (useBinding)
                        bindings[index].Add(GetColumnValue(report, info.BindingValuesColumn));
                }
            }
            finally
            {
                dataSource.Position = position;
            }

            info.Keys = keys.ToArray();
            info.Values = values.ToArray();
            info.CheckedStates = states.ToArray();
            info.ValuesBinding = bindings.ToArray();
        }

        private static object GetColumnValue(StiReport report, string column)
        {
            var value = StiParser.ParseTextValue(report, new StiExpression("{" + column + "}"));
            return value == DBNull.Value ? null : value;
        }
        #endregion

        #region Methods.Values
        /// <summary>
        /// Sets the value of the variable while the report runs.
        /// </summary>
        public static void SetVariableValue(StiReport report, StiVariable variable, object value)
        {
            report[variable.Name] = value;
        }

        /// <summary>
        /// Applies the value which the user chose. An empty choice (null or an empty list) removes the value
        /// set for the variable, which then takes its own value again, and gives true; any other value is
        /// set and gives false.
        /// </summary>
        public static bool ApplyVariableValue(StiReport report, StiVariable variable, object value)
        {
            if (value == null || value is IStiList list && list.Count == 0 || value is Array array && array.Length == 0)
            {
                report.Variables.Remove(variable.Name);
                return true;
            }

            SetVariableValue(report, variable, value);
            return false;
        }

        /// <summary>
        /// Sets each request-from-user variable to its default value: a list variable, with useCheckedItems,
        /// to the list of the keys of its checked items; an expression variable to the value of its
        /// expression; any other to its value. Without overwrite, a variable which has a value keeps it.
        /// </summary>
        public static void SetDefaultValueForRequestFromUserVariables(StiReport report, bool useCheckedItems, bool overwrite)
        {
            foreach (StiVariable variable in report.Dictionary.Variables)
            {
                if (!variable.RequestFromUser || (!overwrite && report.Variables.ContainsKey(variable.Name))) continue;

                object value;
                if (useCheckedItems && typeof(IStiList).IsAssignableFrom(variable.Type) && !variable.Type.IsAbstract)
                {
                    var list = (IStiList)Activator.CreateInstance(variable.Type);
                    foreach (var item in variable.DialogInfo.GetAndParseDialogInfoItems(variable.Type, report: report).Where(i => i.Checked))
                        list.AddElement(item.KeyObject);

                    value = list;
                }
                else if (variable.InitBy == StiVariableInitBy.Expression)
                    value = variable.EvalExpression(report);
                else
                    value = variable.ValueObject;

                SetVariableValue(report, variable, value);
            }
        }
        #endregion

        #region Methods.Labels
        /// <summary>
        /// Sets the text which describes the chosen value of the variable (the text of the chosen items).
        /// </summary>
        public static void SetVariableLabel(StiReport report, StiVariable variable, string label)
        {
            report[variable.Name + LabelSuffix] = label;
        }

        /// <summary>
        /// Removes the labels of all variables of the report.
        /// </summary>
        public static void ClearVariableLabels(StiReport report)
        {
            foreach (StiVariable variable in report.Dictionary.Variables)
                report.Variables.Remove(variable.Name + LabelSuffix);
        }
        #endregion
    }
}
