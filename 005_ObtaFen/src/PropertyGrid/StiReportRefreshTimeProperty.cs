/*
 * Edits a report's RefreshTime as a number in an editable combo box whose drop-down lists the
 * StiRefreshTimeValues presets. The text always holds the numeric value. Opening the list fills it
 * once with readable preset names and selects the preset that matches the current number. Closing
 * it writes the chosen preset's number back as text, and every text change parses that text and
 * stores it on the first selected object.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ObtaFen.PropertyGrid
{
    #region StiReportRefreshTimeProperty
    [DesignTimeVisible(false)]
    public sealed class StiReportRefreshTimeProperty : StiProperty
    {
        #region Properties
        /// <summary>
        /// The values are in enum order. Item positions in the combo box match indexes here, which
        /// is how a selected item maps back to its number.
        /// </summary>
        private Array enumValues = Enum.GetValues(typeof(StiRefreshTimeValues));
        private StiComboBox comboBox;
        #endregion

        #region Methods
        private void Initialize()
        {
            var pInfo = Objs[0].GetType().GetProperty(PropertyName);

            this.comboBox = new StiComboBox
            {
                IsEditable = true,
                Text = pInfo.GetValue(Objs[0], null).ToString()
            };
            this.comboBox.SetValue(Grid.ColumnProperty, 1);
            this.comboBox.DropDownOpened += OnDropDownOpened;
            this.comboBox.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(OnTextChanged));

            var grid = CreateGrid(null, 32);
            grid.Children.Add(this.comboBox);
        }

        private void OnDropDownOpened(object sender, EventArgs e)
        {
            // Items are added only on the first opening, and later openings only resync the
            // selection.
            bool add = this.comboBox.Items.Count == 0;

            // Text that is not an integer counts as 0.
            var value = int.TryParse(this.comboBox.Text, out int resultValue) ? resultValue : 0;
                   
            foreach (object val in enumValues)
            {
                int intValue = (int)val;
                if (add)
                {
                    // Value 0 shows the localized "none" text. Other names get a space before
                    // their first capital S, M or H and lose "Refresh", so a member named like
                    // Refresh5Minutes would read "5 Minutes".
                    string enumValue = intValue == 0
                        ? StiLocalization.Get("PropertyEnum", "BorderStyleNone")
                        : val.ToString().Insert(val.ToString().IndexOfAny(new char[] { 'S', 'M', 'H' }), " ").Replace("Refresh", "");

                    this.comboBox.Items.Add(enumValue);
                }

                if (intValue == value) this.comboBox.SelectedIndex = Array.IndexOf(enumValues, val);
            }

            this.comboBox.DropDownClosed += OnDropDownClosed;
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            if (this.comboBox.SelectedIndex >= 0)
            {
                // Putting the number back in place of the display name fires OnTextChanged, which
                // stores it.
                this.comboBox.Text = ((int)this.enumValues.GetValue(this.comboBox.SelectedIndex)).ToString();
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // If parsing fails, resultValue is 0, so invalid or empty text stores 0.
            var result = int.TryParse(this.comboBox.Text, out int resultValue);

            var pInfo = Objs[0].GetType().GetProperty(PropertyName);
            // Writes straight to Objs[0] through reflection, without SetNewValue.
            pInfo.SetValue(Objs[0], resultValue, null);
        }
        #endregion

        public StiReportRefreshTimeProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "RefreshTime")
        {
            Initialize();
        }
    }
    #endregion    
}
