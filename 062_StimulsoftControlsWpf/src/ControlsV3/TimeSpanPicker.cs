/*
 * Lets the user pick a duration as an amount in one combo box and a unit (minutes, hours or days)
 * in another. Until the template applies, Value reads and writes a stored field. After that, the
 * getter computes the duration from the combo boxes each time, and the setter pushes the stored
 * value into them. ValueChanged carries no value, so handlers read Value. Build fills both lists
 * while lockEvents suppresses events, and Localize reruns it to refresh the unit names.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class TimeSpanPicker : Control, IStiWpfV3Control
    {
        private StiComboBox comboBox1;
        private StiComboBox comboBox2;
        /// <summary>
        /// lockEvents hides the selection changes Build makes itself. isInit turns true after the
        /// first Build, so later Value assignments reach the combo boxes.
        /// </summary>
        private bool lockEvents = false;
        private bool isInit = false;

        /// <summary>
        /// Stored duration, one hour by default. It is used before the template applies and for
        /// choosing the unit when the lists are rebuilt.
        /// </summary>
        private TimeSpan value = new TimeSpan(1, 0, 0);

        public TimeSpanPicker()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.TimeSpanPicker;
        }

        public void Localize()
        {
            Build();
        }

        public TimeSpan Value
        {
            get
            {
                // Before OnApplyTemplate the stored value is returned as given, without the
                // one-minute floor below.
                if (comboBox1 == null) return value;

                // The suggestions are written with a dot and read with the invariant culture; an
                // amount typed with the current culture's separator is read with it. Text that
                // does not parse counts as zero, which the clamp below raises to one minute.
                if (!double.TryParse(comboBox1.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out var doubleValue) &&
                    !double.TryParse(comboBox1.Text, out doubleValue))
                {
                    doubleValue = 0;
                }

                TimeSpan timeSpan;

                // Unit index 0 is minutes, 1 is hours, and anything else, including no selection
                // (-1), is days. Example: "0.25" with hours gives 15 minutes, while "0.5" with
                // minutes gives 30 seconds, which is raised to one minute.
                if (comboBox2.SelectedIndex == 0) timeSpan = TimeSpan.FromMinutes(doubleValue);      //Minutes
                else if (comboBox2.SelectedIndex == 1) timeSpan = TimeSpan.FromHours(doubleValue);   //Hours
                else timeSpan = TimeSpan.FromDays(doubleValue);                                      //Days

                if (timeSpan < TimeSpan.FromMinutes(1)) timeSpan = TimeSpan.FromMinutes(1);

                return timeSpan;
            }
            set
            {
                this.value = value;

                // Before the first Build only the field changes; Build shows it later.
                if (isInit) ApplyValue();
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.comboBox1 = GetTemplateChild("PART_ComboBox1") as StiComboBox;
            this.comboBox2 = GetTemplateChild("PART_ComboBox2") as StiComboBox;
            this.comboBox1.TextInput += ComboBox1_TextInput;

            this.comboBox1.SelectionChanged += ComboBox_SelectionChanged;
            this.comboBox2.SelectionChanged += ComboBox_SelectionChanged;

            Build();
        }

        /// <summary>
        /// Shows the largest non-zero unit as a whole number and drops the smaller units. Example:
        /// 1:30:00 shows "1" with hours, so Value then reads back one hour, and a zero span shows
        /// "0" minutes, read back as one minute. Unlike Build, this leaves lockEvents clear, so a
        /// changed unit index raises ValueChanged.
        /// </summary>
        private void ApplyValue()
        {
            if (this.value.Days > 0)
            {
                comboBox2.SelectedIndex = 2;
                comboBox1.Text = value.Days.ToString();
            }
            else if (this.value.Hours > 0)
            {
                comboBox2.SelectedIndex = 1;
                comboBox1.Text = value.Hours.ToString();
            }
            else
            {
                comboBox2.SelectedIndex = 0;
                comboBox1.Text = value.Minutes.ToString();
            }
        }

        private void Build()
        {
            // Localize can call this before the template applies, when there is nothing to fill
            // yet.
            if (comboBox2 == null) return;

            this.lockEvents = true;

            // The suggested amounts use a dot as the decimal separator, which the Value getter
            // parses with the invariant culture first.
            comboBox1.ItemsSource = new[] { "0.25", "0.5", "0.75", "1", "5", "10", "15", "30" };
            // The units are cleared and added again so Localize picks up new names. The unit
            // selection is then set again below, with the unit chosen the same way ApplyValue
            // chooses it.
            comboBox2.Items.Clear();

            comboBox2.Items.Add(StiLocalization.Get("A_WebViewer", "Minutes").ToLowerInvariant());
            comboBox2.Items.Add(StiLocalization.Get("A_WebViewer", "Hours").ToLowerInvariant());
            comboBox2.Items.Add(StiLocalization.Get("A_WebViewer", "Days").ToLowerInvariant());


            if (this.value.Days > 0)
            {
                comboBox2.SelectedIndex = 2;
                comboBox1.Text = value.Days.ToString();
            }
            else if (this.value.Hours > 0)
            {
                comboBox2.SelectedIndex = 1;
                comboBox1.Text = value.Hours.ToString();
            }
            else
            {
                comboBox2.SelectedIndex = 0;
                comboBox1.Text = value.Minutes.ToString();
            }

            this.lockEvents = false;
            this.isInit = true;
        }

        public event EventHandler ValueChanged;

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.lockEvents) return;

            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Typed input raises ValueChanged, as selection changes do, unless Build is filling the
        /// lists.
        /// </summary>
        private void ComboBox1_TextInput(object sender, TextCompositionEventArgs e)
        {
            if (this.lockEvents) return;

            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
