/*
 * Builds the input control for a Guid or nullable Guid report variable in the dialog that asks the
 * user for report parameters. The constructor fills a drop-down list from data-column rows or
 * dialog items and picks the starting text from the selection mode. Choosing an item, pressing the
 * new-Guid button or calling the public InvokeSelectedValue writes the label and value back into
 * the report through StiVariableHelper. Value parses the text box, so every path sets the text
 * before it reads Value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Wpf.RequestFromUser.Value
{
    [DesignTimeVisible(false)]
    public partial class StiValueGuidItemControl : UserControl, IStiValueItemControl
    {
        #region IStiValueItemControl
        private bool AllowUserValues
        {
            get
            {
                return Variable.DialogInfo.AllowUserValues;
            }
        }

        public object Value
        {
            get
            {
                if (this.textBox.ShowNullState == Visibility.Visible && this.textBox.IsNullState)
                    return null;

                // Text that does not parse as a Guid yields Guid.Empty rather than null.
                if (!Guid.TryParse(this.textBox.Text, out Guid value))
                    value = Guid.Empty;

                return value;
            }
        }

        public StiRequestFromUserType RequestFromUserType
        {
            get
            {
                // Only an exact Guid type maps to ValueGuid; every other type is treated as
                // nullable.
                if (Variable.Type == typeof(Guid))
                    return StiRequestFromUserType.ValueGuid;

                return StiRequestFromUserType.ValueNullableGuid;
            }
        }

        public StiVariable Variable { get; private set; }
        #endregion

        #region Events
        public event EventHandler SelectedValue;
        /// <summary>
        /// Raises SelectedValue, then stores the label and the parsed text into the report
        /// variable. Value is read from the text box, so callers must set the text first.
        /// </summary>
        private void InvokeSelectedValue(object sender, string label)
        {
            SelectedValue?.Invoke(sender, EventArgs.Empty);

            StiVariableHelper.SetVariableLabel(Report, this.Variable, label);
            StiVariableHelper.SetVariableValue(Report, this.Variable, this.Value);
        }

        /// <summary>
        /// A selected list item supplies both key and label. Without one, only the value parsed
        /// from the text is stored, and no event is raised.
        /// </summary>
        public void InvokeSelectedValue()
        {
            var itemBox = (this.dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).ListBox?.SelectedItem as StiDialogInfoValue;
            if (itemBox != null)
            {
                InvokeSelectedValue(itemBox.Key, itemBox.Value);
                return;
            }

            StiVariableHelper.SetVariableValue(Report, Variable, this.Value);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Narrows the list to items with a binding that, once converted, equals the value chosen
        /// in another control. Keys are de-duplicated, the first match is selected, and the text is
        /// cleared when nothing matches.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            var dialogInfoItems = Variable.DialogInfo.GetDialogInfoItems(Variable.Type, null, null);

            var keys = new HashSet<Guid>();
            var internalList = new List<StiDialogInfoValue>();

            foreach (StiGuidDialogInfoItem item in dialogInfoItems)
            {
                foreach (var valueDb in item.ValueBinding)
                {
                    if (StiHelpValueBinding.ChangeTypeValueBinding(valueDb).Equals(selectedObject))
                    {
                        if (!keys.Contains(item.Key))
                        {
                            keys.Add(item.Key);

                            internalList.Add(new StiDialogInfoValue(item.Key, item.Value, valueDb, Variable.DialogInfo.AllowUserValues));
                        }
                    }
                }
            }

            var internalCreator = (this.dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator);
            internalCreator.SetListValues(internalList);
            if (internalList.Count > 0)
                internalCreator.ListBox.SelectedIndex = 0;
            else
                this.textBox.Text = string.Empty;
        }

        /// <summary>
        /// Uses the expression result, then the previous run's value, then the stored value. Unlike
        /// the numeric control there is no fallback, so the result may be null.
        /// variablesCurrentValues must not be null unless the variable is initialised by an
        /// expression.
        /// </summary>
        private string GetDefaultValue(Hashtable variablesCurrentValues)
        {
            if (Variable.InitBy == StiVariableInitBy.Expression)
            {
                return StiParameterHelper.ParseVariableExpression(Variable, Report, Variable.Value);
            }
            else if (variablesCurrentValues.ContainsKey(Variable.Name))
            {
                return variablesCurrentValues[Variable.Name]?.ToString();
            }

            return Variable.Value;
        }
        #endregion

        #region Handlers
        private void ButtonNewGuid_Click(object sender, RoutedEventArgs e)
        {
            // The new Guid is written to the text first, because Value, which is passed on and
            // stored, is parsed from that text.
            this.textBox.Text = Guid.NewGuid().ToString();

            this.InvokeSelectedValue(this.Value, null);
        }

        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            if (e.NewValue == null)
            {
                if (this.textBox.ShowNullState == Visibility.Visible)
                    this.textBox.IsNullState = true;

                // Clearing the selection stores a null value and an empty label.
                this.InvokeSelectedValue(null, string.Empty);
                return;
            }

            var value = e.NewValue as StiDialogInfoValue;

            if (value != null)
            {
                this.textBox.Text = value.ToString();
                this.InvokeSelectedValue(value.Key, value.Value);
            }
            else
            {
                // A raw item that is not a StiDialogInfoValue is expected to be a boxed Guid; the
                // cast throws for anything else.
                this.textBox.Text = ((Guid)e.NewValue).ToString();
                this.InvokeSelectedValue(e.NewValue, null);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Copy of the variable's AllowUserValues, taken once in the constructor.
        /// </summary>
        private bool allowUserValues;
        #endregion

        #region Properties
        public StiReport Report { get; }
        #endregion

        public StiValueGuidItemControl(Dictionary<string, object> dataColumnsVariables, StiVariable variable, StiReport report, Hashtable variablesCurrentValues)
        {
            InitializeComponent();

            switch (report.ParameterAlignment)
            {
                case Base.Drawing.StiHorAlignment.Left:
                    this.textBox.TextAlignment = System.Windows.TextAlignment.Left;
                    break;

                case Base.Drawing.StiHorAlignment.Center:
                    this.textBox.TextAlignment = System.Windows.TextAlignment.Center;
                    break;

                case Base.Drawing.StiHorAlignment.Right:
                    this.textBox.TextAlignment = System.Windows.TextAlignment.Right;
                    break;
            }

            // A ParameterWidth of zero or less falls back to 230; the global event at the end may
            // still change it.
            this.Width = report.ParameterWidth > 0 ? report.ParameterWidth : 230;
            this.Height = 28;

            var creator = StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton);
            creator.ItemChanged += DropDownButton_ItemChanged;

            this.buttonNewGuid.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.Wpf.Images.StiReportWpfImages.SystemParts.SmallRefresh());

            Variable = variable;
            this.Report = report;

            StiDialogInfoValue propValue = null;
            var defaultValue = GetDefaultValue(variablesCurrentValues);

            this.allowUserValues = variable.DialogInfo.AllowUserValues;

            List<StiDialogInfoValue> values = null;
            if (dataColumnsVariables != null && dataColumnsVariables.ContainsKey(variable.Name))
            {
                // Each row gives the Guid text in element 0 and the label in element 1. The Guid
                // constructor throws a FormatException on text it cannot parse.
                var variableValues = dataColumnsVariables[variable.Name] as List<string[]>;

                if (variableValues != null && variableValues.Count > 0)
                {
                    values = new List<StiDialogInfoValue>();
                    foreach (var valueVar in variableValues)
                    {
                        var guidVal = new Guid(valueVar[0]);
                        var value = new StiDialogInfoValue(guidVal, valueVar[1])
                        {
                            AllowUserValues = this.allowUserValues
                        };

                        values.Add(value);
                    }
                }
            }
            else
            {
                var dialogInfoItems = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(Guid), null, null, report);
                if (dialogInfoItems != null && dialogInfoItems.Count > 0)
                {
                    values = new List<StiDialogInfoValue>();
                    foreach (StiGuidDialogInfoItem item in dialogInfoItems)
                    {
                        var value = new StiDialogInfoValue(item.Key, item.Value, item.ValueBinding, this.AllowUserValues);
                        values.Add(value);

                        // An exact string match against the default picks the item. Guid.ToString
                        // gives lowercase hyphenated text, so a default written in upper case or
                        // with braces does not match. If several match, the last one wins.
                        if (item.Key.ToString() == defaultValue)
                            propValue = value;
                    }
                }
                else
                {
                    // The button is hidden only when there are no dialog items; an empty
                    // data-column list leaves it visible.
                    this.dropDownButton.Visibility = Visibility.Collapsed;
                }
            }

            creator.SetListValues(values);

            // Without user values the box is read-only and the new-Guid button is hidden, so only
            // list items can be chosen.
            if (!this.allowUserValues)
            {
                this.textBox.IsReadOnly = true;
                this.buttonNewGuid.Visibility = Visibility.Collapsed;
            }

            this.textBox.ShowNullState = this.allowUserValues && variable.Type == typeof(Guid?) ? Visibility.Visible : Visibility.Collapsed;

            switch (variable.Selection)
            {
                case StiSelectionMode.Value:
                    {
                        if (propValue != null)
                        {
                            var listBox = creator.ListBox;
                            // Selecting the index raises ItemChanged, which fills the text and
                            // stores the value in the report.
                            listBox.SelectedIndex = values.IndexOf(propValue);
                        }
                        else if (defaultValue != null)
                        {
                            this.textBox.Text = defaultValue;
                        }

                        // Empty text on a nullable variable starts the box in its null state, so
                        // Value returns null rather than Guid.Empty.
                        if (this.textBox.Text.Length == 0 && this.textBox.ShowNullState == Visibility.Visible)
                            this.textBox.IsNullState = true;

                        break;
                    }

                case StiSelectionMode.FirstItem:
                    {
                        // With no items, a nullable box falls back to its null state; otherwise
                        // the text is left as it is.
                        if (values != null && values.Count > 0)
                            creator.ListBox.SelectedIndex = 0;
                        else
                            if (this.textBox.ShowNullState == Visibility.Visible)
                            this.textBox.IsNullState = true;

                        break;
                    }

                case StiSelectionMode.NullValue:
                    {
                        if (this.textBox.ShowNullState == Visibility.Visible)
                            this.textBox.IsNullState = true;
                        else if (this.allowUserValues)
                            this.textBox.Text = defaultValue;

                        break;
                    }
            }

            // Global handlers may change the width before the control is shown.
            var args = new StiNewRequestFromUserDialogCreatingEventArgs(variable, this.Width);
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);
            this.Width = args.Width;
        }
    }
}
