using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Shows the forms of a report as dialog windows: a Windows Forms window for each visible form, with a control for
    /// each of its report controls (their values read from their bindings), shown modally; closed with OK, the values
    /// go back to the report controls and to the variables they are bound to. The WPF viewer has its own provider,
    /// found by its type name.
    /// </summary>
    public class StiDialogsProvider
    {
        #region Fields
        private StiForm formControl;
        private Form form;
        private bool lockReportControlUpdate;

        /// <summary>
        /// The controls of the window and the report controls they show, both ways.
        /// </summary>
        protected Hashtable ControlToReport;
        protected Hashtable ReportToControl;
        protected Hashtable ManagerToGridControl;
        #endregion

        #region Properties
        protected virtual StiGuiMode GuiMode => StiGuiMode.Gdi;

        /// <summary>
        /// Gets or sets the report whose forms are shown.
        /// </summary>
        public virtual StiReport Report { get; set; }

        /// <summary>
        /// Gets the window of the form being shown.
        /// </summary>
        public Form Form => form;
        #endregion

        #region Events
        /// <summary>
        /// Occurs when an event of a control of the window fires.
        /// </summary>
        public event EventHandler EventFired;

        /// <summary>
        /// Occurs when a button of the window is clicked.
        /// </summary>
        public event EventHandler ButtonClick;

        protected void InvokeEventFired(object sender, EventArgs e)
        {
            EventFired?.Invoke(sender, e);
        }

        protected void InvokeButtonClick(object sender, EventArgs e)
        {
            ButtonClick?.Invoke(sender, e);
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// Returns the provider that shows the forms of the report: the one of the WPF viewer when the program is a WPF one,
        /// else the Windows Forms one.
        /// </summary>
        public static StiDialogsProvider GetProvider(StiReport report)
        {
            if (StiOptions.Configuration.IsWPF)
            {
                var type = Type.GetType("Stimulsoft.Report.Dialogs.StiWpfDialogsProvider, Stimulsoft.Report.Wpf", false);
                if (type != null)
                    return (StiDialogsProvider)Activator.CreateInstance(type, report);
            }
            return new StiDialogsProvider(report);
        }
        #endregion

        #region Methods.Render
        /// <summary>
        /// Shows the forms of the report with the start mode in the order of the pages; a form closed without OK
        /// stops the others and returns false.
        /// </summary>
        public virtual bool Render(StiReport report, StiFormStartMode startMode)
        {
            try
            {
                this.Report = report;
                foreach (var formPage in report.Pages.OfType<StiForm>().Where(f => f.StartMode == startMode).ToList())
                {
                    if (!RenderForm(formPage)) return false;
                }
                return true;
            }
            finally
            {
                this.Report = null;
            }
        }

        /// <summary>
        /// Shows a form modally when it is visible (its load event may hide it); returns false when it is closed
        /// without OK.
        /// </summary>
        public virtual bool RenderForm(IStiForm formControl)
        {
            try
            {
                PrepareForm();
                if (!formControl.Visible) return true;

                LoadForm(formControl);
                if (!formControl.Visible) return true;

                var result = form.ShowDialog();
                this.formControl.DialogResult = result;
                CloseForm();
                this.formControl.InvokeClosedForm(EventArgs.Empty);
                return result == DialogResult.OK;
            }
            finally
            {
                DisposeForm();
            }
        }

        public virtual void PrepareForm()
        {
            ControlToReport = new Hashtable();
            ReportToControl = new Hashtable();
            ManagerToGridControl = new Hashtable();
        }

        /// <summary>
        /// Makes the window of the form with its controls, then raises the load event of the form.
        /// </summary>
        public virtual void LoadForm(IStiForm formControl)
        {
            this.formControl = (StiForm)formControl;
            var unit = this.formControl.Unit;

            form = new Form
            {
                Text = this.formControl.Text,
                BackColor = this.formControl.BackColor,
                Font = this.formControl.Font,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterScreen,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
                ClientSize = new Size((int)unit.ConvertToHInches(this.formControl.Width), (int)unit.ConvertToHInches(this.formControl.Height))
            };
            ControlToReport[form] = this.formControl;

            foreach (var reportControl in this.formControl.Components.OfType<StiReportControl>())
            {
                var control = GetControl(reportControl);
                if (control == null) continue;

                var rect = unit.ConvertToHInches(reportControl.ClientRectangle);
                control.SetBounds((int)rect.Left, (int)rect.Top, (int)rect.Width, (int)rect.Height);
                control.Click += (sender, e) =>
                {
                    reportControl.InvokeClick(reportControl, e);
                    if (sender is Button) InvokeButtonClick(sender, e);
                };
                if (reportControl.TagValueBinding.Length > 0)
                    reportControl.TagValue = GetBindingValue(reportControl.TagValueBinding);

                ControlToReport[control] = reportControl;
                ReportToControl[reportControl] = control;
                form.Controls.Add(control);
            }

            this.formControl.ReportControlUpdate += OnReportControlUpdate;
            this.formControl.FormClose += OnFormClose;
            this.formControl.InvokeLoadForm(EventArgs.Empty);
        }

        /// <summary>
        /// Gives the report controls the values of the window and the variables they are bound to these values.
        /// </summary>
        public virtual void CloseForm()
        {
            if (formControl == null || form == null) return;

            formControl.ReportControlUpdate -= OnReportControlUpdate;
            formControl.FormClose -= OnFormClose;
            if (form.DialogResult != DialogResult.OK) return;

            lockReportControlUpdate = true;
            try
            {
                foreach (DictionaryEntry entry in ReportToControl)
                    FormToReportControl((StiReportControl)entry.Key, (Control)entry.Value);
            }
            finally
            {
                lockReportControlUpdate = false;
            }
        }

        public virtual void DisposeForm()
        {
            ControlToReport?.Clear();
            ReportToControl?.Clear();
            ManagerToGridControl?.Clear();
            form?.Dispose();
            form = null;
            formControl = null;
        }
        #endregion

        #region Methods.Controls
        /// <summary>
        /// Makes the Windows Forms control of a report control as the window shows it, in its font, colors and state
        /// (the design view draws it); null for a kind of control that the window does not show.
        /// </summary>
        public Control GetControl(StiReportControl reportControl)
        {
            var control = CreateControl(reportControl);
            if (control == null) return null;

            control.Font = reportControl.Font;
            control.ForeColor = reportControl.ForeColor;
            if (!(control is TextBox || control is ComboBox || control is DateTimePicker || control is NumericUpDown))
                control.BackColor = reportControl.BackColor;
            control.Enabled = reportControl.Enabled;
            return control;
        }

        /// <summary>
        /// Makes the Windows Forms control of a report control, with the values of the report control (those of its
        /// bindings where it has them).
        /// </summary>
        private Control CreateControl(StiReportControl reportControl)
        {
            switch (reportControl)
            {
                case StiTextBoxControl textBox:
                    return new TextBox
                    {
                        Text = textBox.TextBinding.Length > 0 ? Convert.ToString(GetBindingValue(textBox.TextBinding)) : textBox.Text,
                        Multiline = textBox.Multiline,
                        MaxLength = textBox.MaxLength,
                        PasswordChar = textBox.PasswordChar
                    };

                case StiLabelControl label:
                    return new Label { Text = label.TextBinding.Length > 0 ? Convert.ToString(GetBindingValue(label.TextBinding)) : label.Text };

                case StiButtonControl button:
                    var buttonControl = new Button { Text = button.Text, DialogResult = button.DialogResult };
                    if (form != null && button.DialogResult == DialogResult.OK) form.AcceptButton = buttonControl;
                    if (form != null && button.DialogResult == DialogResult.Cancel) form.CancelButton = buttonControl;
                    return buttonControl;

                case StiCheckBoxControl checkBox:
                    var checkedValue = checkBox.CheckedBinding.Length > 0 ? GetBindingValue(checkBox.CheckedBinding) : null;
                    return new CheckBox
                    {
                        Text = checkBox.TextBinding.Length > 0 ? Convert.ToString(GetBindingValue(checkBox.TextBinding)) : checkBox.Text,
                        Checked = checkedValue != null ? Convert.ToBoolean(checkedValue) : checkBox.Checked
                    };

                case StiComboBoxControl comboBox:
                    var combo = new ComboBox();
                    var items = comboBox.ItemsBinding.Length > 0 ? GetBindingValues(comboBox.ItemsBinding) : comboBox.Items.ToArray();
                    combo.Items.AddRange(items.Select(i => (object)Convert.ToString(i)).ToArray());
                    combo.Text = comboBox.TextBinding.Length > 0 ? Convert.ToString(GetBindingValue(comboBox.TextBinding)) : comboBox.Text;
                    return combo;

                case StiListBoxControl listBox:
                    return FillList(new ListBox { SelectionMode = listBox.SelectionMode }, listBox.Items, listBox.ItemsBinding, listBox.SelectedItemBinding);

                case StiCheckedListBoxControl checkedListBox:
                    return FillList(new CheckedListBox { CheckOnClick = true }, checkedListBox.Items, checkedListBox.ItemsBinding, checkedListBox.SelectedItemBinding);

                case StiDateTimePickerControl picker:
                    var date = picker.ValueBinding.Length > 0 ? GetBindingValue(picker.ValueBinding) : null;
                    return new DateTimePicker { Format = picker.Format, Value = date != null ? Convert.ToDateTime(date) : picker.Value };

                case StiNumericUpDownControl numeric:
                    var number = numeric.ValueBinding.Length > 0 ? GetBindingValue(numeric.ValueBinding) : null;
                    return new NumericUpDown
                    {
                        Minimum = numeric.Minimum,
                        Maximum = numeric.Maximum,
                        Increment = numeric.Increment,
                        Value = Math.Min(numeric.Maximum, Math.Max(numeric.Minimum, number != null ? Convert.ToDecimal(number) : numeric.Value))
                    };

                case StiPictureBoxControl pictureBox:
                    return new PictureBox { Image = pictureBox.Image, SizeMode = PictureBoxSizeMode.Zoom };
            }
            return null;
        }

        /// <summary>
        /// Fills a list with the items (those of the bound column where bound), the first selected, else the bound one.
        /// </summary>
        private ListBox FillList(ListBox list, StiArrayList items, string itemsBinding, string selectedItemBinding)
        {
            list.Items.AddRange(itemsBinding.Length > 0 ? GetBindingValues(itemsBinding) : items.ToArray());
            if (list.Items.Count > 0) list.SelectedIndex = 0;
            if (selectedItemBinding.Length > 0) list.SelectedItem = GetBindingValue(selectedItemBinding);
            return list;
        }

        /// <summary>
        /// Gives the report control the value of its Windows Forms control, and the variable it is bound to that value.
        /// </summary>
        private void FormToReportControl(StiReportControl reportControl, Control control)
        {
            switch (reportControl)
            {
                case StiTextBoxControl textBox:
                    textBox.Text = control.Text;
                    SetBindingValue(textBox.TextBinding, textBox.Text);
                    break;

                case StiCheckBoxControl checkBox:
                    checkBox.Checked = ((CheckBox)control).Checked;
                    SetBindingValue(checkBox.CheckedBinding, checkBox.Checked);
                    break;

                case StiComboBoxControl comboBox:
                    comboBox.Text = control.Text;
                    comboBox.SelectedIndex = ((ComboBox)control).SelectedIndex;
                    comboBox.SelectedItem = ((ComboBox)control).SelectedItem;
                    SetBindingValue(comboBox.TextBinding, comboBox.Text);
                    SetBindingValue(comboBox.SelectedItemBinding, comboBox.SelectedItem);
                    break;

                case StiListBoxControl listBox:
                    listBox.SelectedIndex = ((ListBox)control).SelectedIndex;
                    listBox.SelectedItem = ((ListBox)control).SelectedItem;
                    SetBindingValue(listBox.SelectedItemBinding, listBox.SelectedItem);
                    break;

                case StiCheckedListBoxControl checkedListBox:
                    checkedListBox.SelectedIndex = ((ListBox)control).SelectedIndex;
                    checkedListBox.SelectedItem = ((ListBox)control).SelectedItem;
                    SetBindingValue(checkedListBox.SelectedItemBinding, checkedListBox.SelectedItem);
                    break;

                case StiDateTimePickerControl picker:
                    picker.Value = ((DateTimePicker)control).Value;
                    SetBindingValue(picker.ValueBinding, picker.Value);
                    break;

                case StiNumericUpDownControl numeric:
                    numeric.Value = ((NumericUpDown)control).Value;
                    SetBindingValue(numeric.ValueBinding, numeric.Value);
                    break;
            }
        }

        /// <summary>
        /// The value of a binding: the value of the variable it names, else of the expression (a data column).
        /// </summary>
        private object GetBindingValue(string binding)
        {
            var report = Report ?? formControl?.Report;
            if (report == null) return null;

            if (report.Dictionary.Variables[binding] != null || report.Variables.ContainsKey(binding))
                return StiParser.ParseTextValue("{" + binding + "}", formControl);

            var source = report.Dictionary.DataSources[binding.Split('.')[0]];
            if (source != null && source.Count > 0 && source.Position < 0) source.First();
            return StiParser.ParseTextValue(binding.StartsWith("{") ? binding : "{" + binding + "}", formControl);
        }

        /// <summary>
        /// The values of a data column bound to the items of a list.
        /// </summary>
        private object[] GetBindingValues(string binding)
        {
            var report = Report ?? formControl?.Report;
            var parts = binding.Split('.');
            var source = report?.Dictionary.DataSources[parts[0]];
            if (source == null || parts.Length < 2) return new object[0];

            var values = new object[source.Count];
            for (var index = 0; index < source.Count; index++)
            {
                source.Position = index;
                values[index] = source.GetData(parts[1]);
            }
            source.Position = 0;
            return values;
        }

        /// <summary>
        /// Gives the variable that the binding names the value (a binding to a data column is read only).
        /// </summary>
        private void SetBindingValue(string binding, object value)
        {
            var report = Report ?? formControl?.Report;
            if (report != null && !string.IsNullOrEmpty(binding) && (report.Dictionary.Variables[binding] != null || report.Variables.ContainsKey(binding)))
                report[binding] = value;
        }

        /// <summary>
        /// A property of a report control changed (by a handler of the report): its control follows.
        /// </summary>
        private void OnReportControlUpdate(object sender, StiReportControlUpdateEventArgs e)
        {
            if (lockReportControlUpdate || ReportToControl == null) return;

            var control = ReportToControl[sender] as Control;
            switch (sender)
            {
                case StiTextBoxControl textBox when e.PropertyName == nameof(StiTextBoxControl.Text):
                    control.Text = textBox.Text;
                    break;

                case StiLabelControl label when e.PropertyName == nameof(StiLabelControl.Text):
                    control.Text = label.Text;
                    break;

                case StiButtonControl button when e.PropertyName == nameof(StiButtonControl.Text):
                    control.Text = button.Text;
                    break;

                case StiCheckBoxControl checkBox when e.PropertyName == nameof(StiCheckBoxControl.Checked):
                    ((CheckBox)control).Checked = checkBox.Checked;
                    break;

                case StiComboBoxControl comboBox when e.PropertyName == nameof(StiComboBoxControl.Text):
                    control.Text = comboBox.Text;
                    break;

                case StiDateTimePickerControl picker when e.PropertyName == nameof(StiDateTimePickerControl.Value):
                    ((DateTimePicker)control).Value = picker.Value;
                    break;

                case StiNumericUpDownControl numeric when e.PropertyName == nameof(StiNumericUpDownControl.Value):
                    ((NumericUpDown)control).Value = numeric.Value;
                    break;
            }
        }

        private void OnFormClose(object sender, EventArgs e)
        {
            if (form == null) return;
            form.DialogResult = formControl.DialogResult;
            form.Close();
        }
        #endregion

        #region Methods.Create
        public virtual IStiForm CreateForm(StiReport report)
        {
            return new StiForm(report);
        }

        public virtual IStiTextBoxControl CreateTextBoxControl()
        {
            return new StiTextBoxControl();
        }

        public virtual IStiLabelControl CreateLabelControl()
        {
            return new StiLabelControl();
        }

        public virtual IStiCheckBoxControl CreateCheckBoxControl()
        {
            return new StiCheckBoxControl();
        }

        public virtual IStiPictureBoxControl CreatePictureBoxControl()
        {
            return new StiPictureBoxControl();
        }
        #endregion

        public StiDialogsProvider() : this(null)
        {
        }

        public StiDialogsProvider(StiReport report)
        {
            this.Report = report;
        }
    }
}
