/*
 * Builds and runs a dialog that shows the value of each embedded expression and each parameter of
 * a SQL data source, lets the user edit them, and writes the results back. The constructor puts
 * one label and one input control per row on a Canvas named container, and records the inputs in
 * texts and parameters. Expression rows are pre-filled by GetExpressionResult, and parameter rows
 * are filled by GetParameterValue or GetExpressionResult. On OK, ButtonOK_Click rebuilds the SQL
 * text from exps and the expression boxes in the same order, stores it in Value, and converts each
 * parameter control back into the parameter's value.
 */
namespace ObtaFen.Dictionary
{
    #region using
    using System;
    using System.Collections;
    using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Dialogs;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Report.Wpf.ControlsV2;
    using DatePicker = Stimulsoft.Report.Wpf.ControlsV2.DatePicker;
    using StiTextBox = Stimulsoft.Report.Wpf.ControlsV2.StiTextBox;
    #endregion

    /// <summary>
    /// Interaction logic for StiCloudSqlExpressionsWindow.xaml
    /// </summary>
    public sealed partial class StiCloudSqlExpressionsWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Input controls in creation order. Expression text boxes come first, then one control per
        /// parameter. ButtonOK_Click relies on this order, reading the first N entries as the
        /// expression boxes.
        /// </summary>
        private ArrayList texts = new ArrayList();
        /// <summary>
        /// Pieces of the SQL command, supplied by the caller. An entry longer than one character
        /// that starts with '{' is treated as an expression and gets its own edit row.
        /// </summary>
        private List<string> exps = new List<string>();
        /// <summary>
        /// Maps each StiDataParameter to the control created for it, so ButtonOK_Click can read the
        /// control back by parameter.
        /// </summary>
        private Hashtable parameters = new Hashtable();
        #endregion

        #region Properties
        /// <summary>
        /// Starts as the source's SqlCommand. It is replaced on OK only when the rebuilt text is
        /// not blank.
        /// </summary>
        public string Value
        {
            get;
            set;
        }
        /// <summary>
        /// Set to true once at least one row, either expression or parameter, has been added to the
        /// dialog.
        /// </summary>
        public bool CheckResult
        {
            get;
            set;
        }

        private StiDesignerControl designerControl;
        private StiReport report;
        private StiSqlSource sqlSource;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the parameter's stored value if it has one. Otherwise it evaluates its
        /// Expression through the report parser, and returns null when the expression is blank.
        /// </summary>
        private object GetParameterValue(StiDataParameter parameter, StiReport report)
        {
            var value = parameter.GetParameterValue();
            if (value != null) return value;

            if (string.IsNullOrWhiteSpace(parameter.Expression)) return null;

            // The parser needs a text component with a page, so a temporary StiText is attached to
            // the report's first page.
            var stiText = new Stimulsoft.Report.Components.StiText();
            stiText.Name = "**ParameterValueCalculation**";
            stiText.Page = report.Pages[0];
            var strExp = parameter.Expression;
            // The parser evaluates only braced text, so missing braces are added. For example,
            // Today becomes {Today}, and {Today stays as written and gets a closing brace.
            if (!strExp.TrimStart().StartsWith("{"))
                strExp = "{" + strExp;
            if (!strExp.TrimEnd().EndsWith("}"))
                strExp += "}";

            return Stimulsoft.Report.Engine.StiParser.ParseTextValue(strExp, stiText);
        }
        /// <summary>
        /// Resolves an expression to display text, trying three things in order: a report variable
        /// with the same name as the unbraced text, a dialog control's Text or Value property, and
        /// finally the report parser. For example, {TextBox1.Text} strips to TextBox1.Text, then
        /// looks up the component TextBox1 and returns its Text if it is a text box control.
        /// </summary>
        private string GetExpressionResult(string exp2)
        {
            if (string.IsNullOrEmpty(exp2)) return string.Empty;

            string exp = null;
            try
            {
                exp = exp2.StartsWith("{") && exp2.EndsWith("}") ? exp2.Substring(1, exp2.Length - 2) : exp2;
                foreach (StiVariable variable in this.report.Dictionary.Variables)
                {
                    if (variable.Name == exp) return Convert.ToString(variable.Eval(report));
                }
                var index = exp.LastIndexOf(".", StringComparison.InvariantCulture);
                if (index != -1)
                {
                    var propName = exp.Substring(index + 1);
                    // Only a trailing .Text or .Value, in any letter case, leads to a component
                    // lookup. Text matches text box controls and Value matches date-time pickers.
                    // Any other match falls through to the parser.
                    if (propName.ToLowerInvariant() == "text" || propName.ToLowerInvariant() == "value")
                    {
                        exp = exp.Substring(0, index);
                        var comps = this.report.GetComponents();
                        var comp = comps[exp];
                        if (comp != null)
                        {
                            if (comp is Stimulsoft.Report.Dialogs.IStiTextBoxControl textInput &&
                                propName.ToLowerInvariant() == "text")
                                return textInput.Text;
                            if (comp is Stimulsoft.Report.Dialogs.IStiDateTimePickerControl datePicker &&
                                propName.ToLowerInvariant() == "value")
                                return datePicker.Value.ToString();
                        }
                    }
                }
            }
            catch
            {
            }

            var stiText = new Stimulsoft.Report.Components.StiText();
            stiText.Page = this.report.Pages[0];
            stiText.Name = "*SQLParameter*";
            var text = stiText;
            var strExp = exp2.StartsWith("{") && exp2.EndsWith("}") ? exp2 : "{" + exp2 + "}";
            var variableValueUsed = false;
            // The first parse, with these extra arguments, tests whether the expression evaluates
            // at all. When it yields null, the unbraced expression text itself is shown.
            var value = Stimulsoft.Report.Engine.StiParser.ParseTextValue(strExp, text, text, ref variableValueUsed, false, true);
            if (value == null)
                return exp;
            // The expression is parsed a second time with the plain overload, and that result is
            // what gets displayed.
            return Convert.ToString(Stimulsoft.Report.Engine.StiParser.ParseTextValue(strExp, text));
        }
        public void Localize()
        {
            Title = StiLocalization.Get("FormTitles", "SqlExpressionsForm");

            // Ampersand characters are removed from the localized button captions before they are
            // shown.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Escape closes the window without setting DialogResult, so nothing is written back, the
        /// same as Cancel.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Applies the edits. Each expression piece is replaced by the next expression text box, in
        /// order, and every other piece is copied unchanged. For example, exps ["SELECT * WHERE id
        /// = ", "{Id}"] with the box showing 5 gives "SELECT * WHERE id = 5".
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            var sourceString = string.Empty;
            int index = 0;

            for (int i = 0; i < this.exps.Count; i++)
            {
                string exp = (string)this.exps[i];
                // This condition must match the one used in the constructor, so the index lines up
                // with the text boxes that were actually created.
                if (this.sqlSource.AllowExpressions && (exp != null) && exp.Length > 1 && exp[0] == '{')
                {
                    sourceString += ((TextBox)this.texts[index++]).Text;
                }
                else
                {
                    sourceString += exp;
                }
            }

            if (!string.IsNullOrWhiteSpace(sourceString))
                Value = sourceString;

            if (sqlSource != null)
            {
                // Decimal and double input is normalized to the current culture's decimal
                // separator. With separator ",", the input 1.5 becomes 1,5. With separator ".",
                // the input 1,5 first becomes 1,5 and then 1.5.
                var valueSeparator = System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                
                foreach (StiDataParameter param in this.sqlSource.Parameters)
                {
                    // Each parameter is converted on its own, so one bad entry shows an error but
                    // does not stop the remaining parameters.
                    try
                    {
                        var control = this.parameters[param] as Control;
                        if (control is DatePicker picker)
                        {
                            // The picker's selected date is stored as-is.
                            param.ParameterValue = picker.CurrentlySelectedDate;
                        }
                        else if (control is StiCheckBox box)
                        {
                            // An indeterminate check box state is stored as false.
                            param.ParameterValue = box.IsChecked.GetValueOrDefault();
                        }
                        else
                        {
                            var type = this.sqlSource.ConvertDbTypeToType(param.Type);
                            var text = ((TextBox)control).Text;

                            if (type == typeof(string))
                                param.ParameterValue = text; 
                            else if (type == typeof(long))
                                param.ParameterValue = long.Parse(text); 
                            else if (type == typeof(decimal))
                                param.ParameterValue = decimal.Parse(text.Replace(".", ",").Replace(",", valueSeparator)); 
                            else if (type == typeof(double))
                                param.ParameterValue = double.Parse(text.Replace(".",",").Replace(",", valueSeparator)); 
                            else if (type == typeof(Guid))
                                param.ParameterValue = new Guid(text);
                            else
                            {
                                // For other types, a failed conversion is silently skipped and the
                                // parameter keeps its previous value.
                                try
                                {
                                    param.ParameterValue = StiConvert.ChangeType(text, type);
                                }
                                catch { }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        StiWpfExceptionProvider.Show(exception, null, false);
                    }
                }
            }
            // The report is flagged as modified whenever OK is pressed, even if no value changed.
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            DialogResult = true;
        }
        #endregion

        #region this
        /// <summary>
        /// Takes exps by reference, replacing the field's initial empty list. Rows start at top 4
        /// and advance 24 units each, with labels at left 4 and inputs at left 154.
        /// </summary>
        public StiCloudSqlExpressionsWindow(StiDesignerControl designerControl, StiSqlSource source, List<string> exps, StiReport report)
        {
            InitializeComponent();

            // Inside a XAML designer only the markup is loaded, and the data-bound rows are
            // skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.designerControl = designerControl;
            this.sqlSource = source;
            Value = source.SqlCommand;
            this.exps = exps;
            this.report = report;

            int top = 4;
            var firstItem = true;
            if (source.AllowExpressions)
            {
                for (int index = 0; index < this.exps.Count; index++)
                {
                    string exp = (string)this.exps[index];

                    // A one-character "{" is not treated as an expression. The label shows the
                    // text without its outer braces, while the box shows the evaluated value.
                    if ((exp != null) && exp.Length > 1 && exp[0] == '{')
                    {
                        var textBlock = new TextBlock
                        {
                            VerticalAlignment = VerticalAlignment.Center,
                            Width = 148,
                            Height = 24,
                            Text = exp.StartsWith("{") && exp.EndsWith("}") ? exp.Substring(1, exp.Length - 2) : exp
                        };

                        Canvas.SetLeft(textBlock, 4);
                        Canvas.SetTop(textBlock, top);

                        var textBox = new StiTextBox
                        {
                            Width = 100,
                            Height = 16,
                            Text = GetExpressionResult(exp)
                        };

                        Canvas.SetLeft(textBox, 154);
                        Canvas.SetTop(textBox, top);

                        texts.Add(textBox);

                        container.Children.Add(textBlock);
                        container.Children.Add(textBox);

                        // Keyboard focus goes to the first input created, whether it is an
                        // expression or a parameter.
                        if (firstItem)
                            textBox.Focus();

                        top += 24;

                        // The canvas grows with each row so that the rows stay visible.
                        container.Height = top;
                        CheckResult = true;
                        firstItem = false;
                    }
                }
            }

            if (sqlSource != null)
            {
                foreach (StiDataParameter parameter in source.Parameters)
                {
                    // The parameter's database type decides the editor: DateTime gets a date
                    // picker, bool gets a check box, and any other type gets a text box.
                    var parameterType = source.ConvertDbTypeToType(parameter.Type);
                    var textBlock = new TextBlock
                    {
                        VerticalAlignment = VerticalAlignment.Center,
                        Width = 148,
                        Height = 24,
                        Text = parameter.Name
                    };

                    Canvas.SetLeft(textBlock, 4);
                    Canvas.SetTop(textBlock, top);

                    container.Children.Add(textBlock);

                    if (parameterType == typeof(DateTime))
                    {
                        var val = new DatePicker
                        {
                            Width = 100,
                            DateTimeFormat = StiDateTimeFormat.Short,
                        };

                        Canvas.SetLeft(val, 154);
                        Canvas.SetTop(val, top);

                        var value = GetParameterValue(parameter, report);
                        // The picker is pre-set only when the resolved value is already a
                        // DateTime. Otherwise it keeps its default date.
                        if (value is DateTime tm)
                        {
                            val.CurrentlySelectedDate = tm;
                        }

                        // The label is matched to the picker's height so the row lines up.
                        textBlock.Height = val.Height;
                        texts.Add(val);
                        this.parameters[parameter] = val;

                        container.Children.Add(val);
                        if (firstItem)
                            val.Focus();
                    }
                    else if (parameterType == typeof(bool))
                    {
                        var checkBox = new StiCheckBox
                        {
                            Width = 100,
                            Height = 16
                        };

                        Canvas.SetLeft(checkBox, 154);
                        Canvas.SetTop(checkBox, top);

                        var boolValue = GetParameterValue(parameter, report);
                        if (boolValue is bool flag)
                            checkBox.IsChecked = flag;
                        else if (bool.TryParse(Convert.ToString(boolValue), out var parsedFlag))
                            checkBox.IsChecked = parsedFlag;

                        texts.Add(checkBox);
                        this.parameters[parameter] = checkBox;

                        container.Children.Add(checkBox);
                        if (firstItem)
                            checkBox.Focus();
                    }
                    else
                    {
                        var textBox = new StiTextBox
                        {
                            Width = 100,
                            Height = 16,
                            Text = GetExpressionResult(parameter.Expression)
                        };

                        // Non-string values, typically numbers, are right-aligned.
                        if (parameterType != typeof(string))
                            textBox.TextAlignment = TextAlignment.Right;

                        Canvas.SetLeft(textBox, 154);
                        Canvas.SetTop(textBox, top);

                        texts.Add(textBox);
                        this.parameters[parameter] = textBox;

                        container.Children.Add(textBox);
                        if (firstItem)
                            textBox.Focus();
                    }

                    top += 24;

                    container.Height = top;
                    CheckResult = true;
                    firstItem = false;
                }
            }

            // Captions are applied last, after all rows are built.
            Localize();
        }
        #endregion
    }
}
