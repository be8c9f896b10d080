/*
 * Shows a dialog that lets the user edit the values behind a SQL data source before it runs. The
 * constructor builds one grid row for each braced expression piece of the command and one row for
 * each query parameter, prefilling them from report variables, dialog components or the parser.
 * ButtonOk_Click reads those controls back in the same order. It rebuilds the command text into
 * Value, stores typed values into each parameter, and closes with a true dialog result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Engine;
using StiCheckBox = Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiSqlExpressionsWindow : StiWindow
    {
        /// <summary>
        /// Maps each StiDataParameter to the control created for it in the constructor, so
        /// ButtonOk_Click can find where the user typed that parameter's value.
        /// </summary>
        private Hashtable parameters = new Hashtable();
        private StiReport report;
        private StiSqlSource sqlSource = null;
        /// <summary>
        /// Controls in creation order: expression text boxes first, then parameter controls.
        /// ButtonOk_Click relies on the expression boxes sitting at the front, in the same order as
        /// the braced entries of exps.
        /// </summary>
        private ArrayList texts = new ArrayList();
        /// <summary>
        /// Pieces of the SQL command, where entries starting with '{' are expressions and the rest
        /// is literal text; joining them in order gives the command.
        /// </summary>
        private List<string> exps = new List<string>();
        /// <summary>
        /// Starts as the source's SqlCommand and is replaced by the rebuilt command only when that
        /// result is not blank.
        /// </summary>
        public string Value { get; set; } = null;
        /// <summary>
        /// Set to true once at least one expression or parameter row has been added to the grid.
        /// </summary>
        public bool CheckResult { get; set; } = false;

        #region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormTitles", "SqlExpressionsForm");
            // Replacing '&' with '_' turns the localized accelerator marker into the WPF
            // access-key marker.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Resolves an expression to display text, trying three sources in turn: a dictionary
        /// variable named like the brace-stripped expression, a dialog component read as Name.Text
        /// or Name.Value, and finally the report parser. Any exception in the first two lookups is
        /// swallowed so the parser still gets a chance.
        /// </summary>
        private string GetExpressionResult(string exp2)
        {
            if (string.IsNullOrEmpty(exp2)) return string.Empty;

            string exp = null;
            try
            {
                // "{Param1}" becomes "Param1"; text without both braces is used as is.
                exp = exp2.StartsWith("{") && exp2.EndsWith("}") ? exp2.Substring(1, exp2.Length - 2) : exp2;

                foreach (StiVariable variable in this.report.Dictionary.Variables)
                {
                    if (variable.Name == exp) return Convert.ToString(variable.Eval(this.report));
                }

                var indexOfDot = exp.LastIndexOf(".", StringComparison.InvariantCulture);
                if (indexOfDot != -1)
                {
                    string propExp = exp.Substring(indexOfDot + 1);
                    // Only the last segment after the final dot is checked, so
                    // "Form1.TextBox1.Text" looks up component "Form1.TextBox1".
                    if (propExp.ToLowerInvariant() == "text" || propExp.ToLowerInvariant() == "value")
                    {
                        // Past this point exp no longer holds the full expression but only its
                        // part before the last dot, and that is what the parser fallback returns
                        // on a null result.
                        exp = exp.Substring(0, indexOfDot);
                        var cc = this.report.GetComponents();
                        StiComponent comp = cc[exp];
                        if (comp != null)
                        {
                            if (comp is IStiTextBoxControl && propExp.ToLowerInvariant() == "text") return ((IStiTextBoxControl)comp).Text;
                            if (comp is IStiDateTimePickerControl && propExp.ToLowerInvariant() == "value") return ((IStiDateTimePickerControl)comp).Value.ToString();
                        }
                    }
                }
            }
            catch
            {
            }

            // A throwaway text component on the first page gives the parser a context, so the
            // report needs at least one page.
            StiText text = new StiText() { Page = this.report.Pages[0], Name = "*SQLParameter*" };
            string fullExp = exp2.StartsWith("{") && exp2.EndsWith("}") ? exp2 : "{" + exp2 + "}";
            bool flag = false;
            // The first parse with its flags acts as a probe; only a non-null result leads to the
            // second, plain parse whose value is returned.
            object result = StiParser.ParseTextValue(fullExp, text, text, ref flag, false, true);
            return result == null ? exp : Convert.ToString(StiParser.ParseTextValue(fullExp, text));
        }

        /// <summary>
        /// Returns the parameter's stored value when it has one, otherwise evaluates its
        /// Expression, and returns null when the expression is blank.
        /// </summary>
        private object GetParameterValue(StiDataParameter parameter, StiReport report)
        {
            var value = parameter.GetParameterValue();
            if (value != null) return value;

            if (string.IsNullOrWhiteSpace(parameter.Expression)) return null;

            var text = new StiText() { Page = report.Pages[0], Name = "**ParameterValueCalculation**" };

            var exp = parameter.Expression;
            // Each brace is added on its own, so "Today" becomes "{Today}" and "{Today" becomes
            // "{Today}", letting the parser treat the whole text as one expression.
            if (!exp.TrimStart().StartsWith("{"))
                exp = "{" + exp;

            if (!exp.TrimEnd().EndsWith("}"))
                exp = exp + "}";

            return StiParser.ParseTextValue(exp, text);
        }

        /// <summary>
        /// Returns a bool directly, tries StiConvert for any other result, and falls back to false,
        /// which also covers a null value.
        /// </summary>
        private bool GetBooleanParameterValue(StiDataParameter parameter, StiReport report)
        {
            var result = this.GetParameterValue(parameter, report);

            if (result is bool)
                return (bool)result;

            var convertedResult = Stimulsoft.Base.StiConvert.ChangeType(result, typeof(bool));
            if (convertedResult is bool)
                return (bool)convertedResult;

            return false;
        }

        /// <summary>
        /// Closes the dialog with the user's edits. The command text is rebuilt from exps, and each
        /// parameter receives a value parsed from its control.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            string text = string.Empty;
            int index = 0;
            for (int i = 0; i < this.exps.Count; i++)
            {
                string it = this.exps[i];

                // Uses the same test the constructor used when it created expression text boxes,
                // so index walks texts in step with those boxes. With AllowExpressions off, the
                // braced pieces are copied unchanged.
                if (it != null && it.Length > 1 && it[0] == '{' && this.sqlSource != null && this.sqlSource.AllowExpressions)
                {
                    text += ((StiTextBox)this.texts[index++]).Text;
                }
                else
                {
                    text += it;
                }
            }

            if (!string.IsNullOrWhiteSpace(text)) this.Value = text;

            if (this.sqlSource != null)
            {
                // Decimal and Double input is normalised to this separator. Under a culture using
                // ",", "3.5" becomes "3,5"; under one using ".", it becomes "3,5" and then "3.5".
                var decimalDiv = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                foreach (StiDataParameter parameter in this.sqlSource.Parameters)
                {
                    try
                    {
                        // A parameter that got no control yields null here. That null only reaches
                        // the final else branch, where the cast gives null and reading Text throws
                        // into the catch below.
                        var ctrl = parameters[parameter] as Control;

                        var datePicker = ctrl as StiDatePicker;
                        if (datePicker != null)
                        {
                            var value = datePicker.CurrentlySelectedDate;
                            // With the Short format only the date part is kept, dropping any time
                            // of day held by the picker.
                            if (datePicker.Format == System.Windows.Forms.DateTimePickerFormat.Short)
                                value = value.Date.AddHours(0).AddMinutes(0).AddSeconds(0);

                            parameter.ParameterValue = value;
                        }
                        else if (ctrl is CheckBox)
                        {
                            // An indeterminate check box is stored as false.
                            parameter.ParameterValue = ((CheckBox)ctrl).IsChecked ?? false;
                        }
                        else
                        {
                            var currentType = this.sqlSource.ConvertDbTypeToType(parameter.Type);
                            var strValue = ((StiTextBox)ctrl).Text;
                            if (currentType == typeof(String))
                                parameter.ParameterValue = strValue;
                            else if (currentType == typeof(Int64))
                                parameter.ParameterValue = Int64.Parse(strValue);
                            else if (currentType == typeof(Decimal))
                                parameter.ParameterValue = Decimal.Parse(strValue.Replace(".", ",").Replace(",", decimalDiv));
                            else if (currentType == typeof(Double))
                                parameter.ParameterValue = Double.Parse(strValue.Replace(".", ",").Replace(",", decimalDiv));
                            else if (currentType == typeof(Guid))
                                parameter.ParameterValue = new Guid(strValue);
                            else
                            {
                                // Other types go through StiConvert, and a failed conversion
                                // leaves ParameterValue unchanged without any message.
                                try
                                {
                                    parameter.ParameterValue = Stimulsoft.Base.StiConvert.ChangeType(strValue, currentType);
                                }
                                catch
                                {
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one parameter is shown and the loop goes on with the next,
                        // so the other parameters are still assigned.
                        StiWpfExceptionProvider.Show(ex, null, false);
                    }
                }
            }

            // The dialog closes with true even if some parameters failed to parse.
            this.DialogResult = true;
        }
        #endregion

        /// <summary>
        /// Builds the grid rows: expression rows first, then parameter rows, sharing one rowIndex.
        /// Labels stay in column 0 and editors go into column 2.
        /// </summary>
        public StiSqlExpressionsWindow(StiSqlSource source, List<string> exps, StiReport report)
        {
            this.InitializeComponent();
            // In the XAML designer only the markup is initialised and no rows are built.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Name = StiWindowHelper.GetName(this);

            this.sqlSource = source;
            this.Value = source.SqlCommand;
            this.exps = exps;
            this.Title = StiLocalization.Get("FormTitles", "SqlExpressionsForm");
            this.report = report;
            // Cleared after the first row so that only the first created editor receives focus.
            var topControl = true;

            int rowIndex = 0;

            if (source.AllowExpressions)
            {
                for (int i = 0; i < exps.Count; i++)
                {
                    var strValue = exps[i];
                    // A piece counts as an expression when it is longer than one character and
                    // starts with '{'. ButtonOk_Click must use this same test to keep texts
                    // aligned.
                    if (strValue != null && strValue.Length > 1 && strValue[0] == '{')
                    {
                        this.container.RowDefinitions.AddRow(1, GridUnitType.Auto);

                        var textValue = new StiTextBox
                        {
                            Width = 180,
                            Margin = new Thickness(0, 4, 0, 4),
                            HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                            VerticalAlignment = System.Windows.VerticalAlignment.Center,
                            Text = GetExpressionResult(strValue)
                        };
                        textValue.SetValue(Grid.ColumnProperty, 2);
                        textValue.SetValue(Grid.RowProperty, rowIndex);

                        this.texts.Add(textValue);

                        // The label shows the expression without its surrounding braces, while the
                        // box shows its current evaluated value.
                        var label = new StiLabel
                        {
                            VerticalAlignment = System.Windows.VerticalAlignment.Center,
                            Text = strValue.StartsWith("{") && strValue.EndsWith("}") ? strValue.Substring(1, strValue.Length - 2) : strValue
                        };
                        label.SetValue(Grid.RowProperty, rowIndex);

                        this.container.Children.Add(label);
                        this.container.Children.Add(textValue);
                        if (topControl) textValue.Focus();

                        this.CheckResult = true;
                        topControl = false;

                        rowIndex++;
                    }
                }
            }

            if (this.sqlSource != null)
            {
                foreach (StiDataParameter parameter in source.Parameters)
                {
                    // The parameter's database type decides the editor: a date picker for
                    // DateTime, a check box for bool, and a text box for anything else.
                    var currentType = source.ConvertDbTypeToType(parameter.Type);

                    this.container.RowDefinitions.AddRow(1, GridUnitType.Auto);

                    var label = new StiLabel
                    {
                        VerticalAlignment = System.Windows.VerticalAlignment.Center,
                        Text = parameter.Name
                    };
                    label.SetValue(Grid.RowProperty, rowIndex);
                    this.container.Children.Add(label);

                    if (currentType == typeof(DateTime))
                    {
                        var datePicker = new StiDatePicker
                        {
                            Width = 180,
                            HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                            VerticalAlignment = System.Windows.VerticalAlignment.Center,
                            Margin = new Thickness(0, 4, 0, 4),
                            Format = System.Windows.Forms.DateTimePickerFormat.Short
                        };

                        datePicker.SetValue(Grid.ColumnProperty, 2);
                        datePicker.SetValue(Grid.RowProperty, rowIndex);
                        // The picker keeps its default date unless the stored or evaluated value
                        // is actually a DateTime.
                        var value = this.GetParameterValue(parameter, report);
                        if (value is DateTime)
                            datePicker.CurrentlySelectedDate = (DateTime)value;

                        this.texts.Add(datePicker);
                        this.parameters[parameter] = datePicker;

                        this.container.Children.Add(datePicker);
                        if (topControl) datePicker.Focus();
                    }
                    else if (currentType == typeof(bool))
                    {
                        var checkBox = new StiCheckBox
                        {
                            Width = 180,
                            HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                            VerticalAlignment = System.Windows.VerticalAlignment.Center,
                            Margin = new Thickness(0, 4, 0, 4),
                            IsChecked = this.GetBooleanParameterValue(parameter, report)
                        };
                        checkBox.SetValue(Grid.ColumnProperty, 2);
                        checkBox.SetValue(Grid.RowProperty, rowIndex);

                        this.texts.Add(checkBox);
                        this.parameters[parameter] = checkBox;

                        this.container.Children.Add(checkBox);
                        if (topControl) checkBox.Focus();
                    }
                    else
                    {
                        var textValue = new StiTextBox
                        {
                            Width = 180
                        };
                        textValue.SetValue(Grid.ColumnProperty, 2);
                        textValue.SetValue(Grid.RowProperty, rowIndex);
                        // The text box is prefilled from the parameter's Expression alone and does
                        // not use its stored ParameterValue, unlike the date picker and check box.
                        textValue.Text = GetExpressionResult(parameter.Expression);
                        // Non-string values are right-aligned, like numbers.
                        if (currentType != typeof(String))
                            textValue.TextAlignment = TextAlignment.Right;

                        this.texts.Add(textValue);
                        this.parameters[parameter] = textValue;

                        this.container.Children.Add(textValue);
                        if (topControl) textValue.Focus();
                    }

                    this.CheckResult = true;
                    topControl = false;

                    rowIndex++;
                }
            }


            // Localize sets the title again and sets the button captions, so it has to run after
            // InitializeComponent has created the buttons.
            this.Localize();
        }
    }
}
