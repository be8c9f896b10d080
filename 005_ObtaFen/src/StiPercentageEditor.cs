/*
 * A WPF editor for a percentage text format that loads a percentage format service into its
 * controls and writes edits back to it. The constructor copies the service's flags and values into
 * the controls while `locked` is set, so change events raised during loading cannot overwrite the
 * service. After that, every change handler calls InvokeUpdateSample, which runs SaveSettings and
 * then raises UpdateSample. The use-local-setting box switches between two modes: with it on, the
 * per-field check boxes show and choose which fields are enabled and which bits go into the
 * service's State; with it off, the boxes are hidden and every field is editable.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base.Localization;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace ObtaFen
{
    #region StiPercentageEditor
    [DesignTimeVisible(false)]
    public partial class StiPercentageEditor : System.Windows.Controls.UserControl, IStiFormatEditor
    {
        #region IStiFormatEditor
        /// <summary>
        /// The service is read in the constructor and written by SaveSettings and CheckStateEnable;
        /// it stays null when the control is built in design mode.
        /// </summary>
        private Stimulsoft.Report.Components.TextFormats.StiPercentageFormatService service;
        /// <summary>
        /// True only while the constructor loads values, so SaveSettings and the State rebuild in
        /// CheckStateEnable skip writes triggered by the controls being filled.
        /// </summary>
        private bool locked;

        public StiPercentageEditor(Stimulsoft.Report.Components.TextFormats.StiPercentageFormatService service)
        {
            this.InitializeComponent();
            // In the designer the loading below is skipped, leaving service null and locked false.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.service = service;
            this.locked = true;

            // Each check box mirrors one flag bit of State; for example a State of
            // DecimalDigits|GroupSize checks only those two boxes.
            this.checkDecimalDigits.IsChecked = (service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.DecimalDigits) > 0;
            this.checkDecimalSeparator.IsChecked = (service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.DecimalSeparator) > 0;
            this.checkGroupSeparator.IsChecked = (service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.GroupSeparator) > 0;
            this.checkGroupSize.IsChecked = (service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.GroupSize) > 0;
            this.checkNegativePattern.IsChecked = (service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.NegativePattern) > 0;
            this.checkPercentageSymbol.IsChecked = (service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.PercentageSymbol) > 0;
            this.checkPositivePattern.IsChecked = (service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.PositivePattern) > 0;

            this.checkBoxUseGroupSeparator.IsChecked = service.UseGroupSeparator;
            this.checkBoxUseLocalSetting.IsChecked = service.UseLocalSetting;
            this.comboBoxDecimalSeparator.Text = service.DecimalSeparator;
            this.intUpDownDecimalDigits.Value = service.DecimalDigits;
            this.cbGroupSeparator.Text = service.GroupSeparator;
            this.intUpDownGroupSize.Value = service.GroupSize;
            // The pattern combos are matched by position, so the item index is the pattern number
            // stored in the service.
            this.comboBoxPositivePattern.SelectedIndex = service.PositivePattern;
            this.comboBoxNegativePattern.SelectedIndex = service.NegativePattern;
            this.comboBoxPercentageSymbol.Text = service.Symbol;

            // This runs after the use-local-setting box has been loaded, so the check boxes'
            // visibility matches the loaded value.
            this.CheckStateVisible();

            // The editable text box inside a combo exists only once its template is applied, so
            // the hook is attached on Loaded; the three combos share one handler.
            this.comboBoxDecimalSeparator.Loaded += new System.Windows.RoutedEventHandler(this.ComboBoxDecimalSeparator_Loaded);
            this.cbGroupSeparator.Loaded += new System.Windows.RoutedEventHandler(this.ComboBoxDecimalSeparator_Loaded);
            this.comboBoxPercentageSymbol.Loaded += new System.Windows.RoutedEventHandler(this.ComboBoxDecimalSeparator_Loaded);

            this.Localize();

            // From here on, control changes are saved to the service.
            this.locked = false;
        }

        public event EventHandler UpdateSample;
        /// <summary>
        /// Settings are saved before the event is raised, so listeners read a service that already
        /// holds the current control values.
        /// </summary>
        public void InvokeUpdateSample()
        {
            this.SaveSettings();
            this.UpdateSample?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// This does nothing while locked or when there is no service. A null (indeterminate)
        /// IsChecked is saved as false.
        /// </summary>
        public void SaveSettings()
        {
            if (!this.locked && (this.service != null))
            {
                this.service.UseGroupSeparator = checkBoxUseGroupSeparator.IsChecked.GetValueOrDefault();
                this.service.UseLocalSetting = checkBoxUseLocalSetting.IsChecked.GetValueOrDefault();
                this.service.DecimalSeparator = comboBoxDecimalSeparator.Text;
                this.service.DecimalDigits = intUpDownDecimalDigits.Value;
                this.service.GroupSeparator = cbGroupSeparator.Text;
                this.service.GroupSize = intUpDownGroupSize.Value;
                this.service.NegativePattern = comboBoxNegativePattern.SelectedIndex;
                this.service.PositivePattern = comboBoxPositivePattern.SelectedIndex;
                // The content of the selected ComboBoxItem is preferred; if no such item is
                // selected, for example when the user typed a symbol, the typed Text is used.
                this.service.Symbol = (comboBoxPercentageSymbol.SelectedItem as ComboBoxItem)?.Content?.ToString() ?? comboBoxPercentageSymbol.Text;
            }
        }
        #endregion

        /// <summary>
        /// The colon is stripped from each label text, so a text such as "Group Size:" shows as
        /// "Group Size".
        /// </summary>
        private void Localize()
        {
            this.checkBoxUseGroupSeparator.Content = StiLocalization.Get("FormFormatEditor", "UseGroupSeparator");
            this.checkBoxUseLocalSetting.Content = StiLocalization.Get("FormFormatEditor", "UseLocalSetting");
            this.labelDecimalDigits.Text = StiLocalization.Get("FormFormatEditor", "DecimalDigits").Replace(":", "");
            this.labelDecimalSeparator.Text = StiLocalization.Get("FormFormatEditor", "DecimalSeparator").Replace(":", "");
            this.labelGroupSeparator.Text = StiLocalization.Get("FormFormatEditor", "GroupSeparator").Replace(":", "");
            this.labelGroupSize.Text = StiLocalization.Get("FormFormatEditor", "GroupSize").Replace(":", "");
            this.labelNegativePattern.Text = StiLocalization.Get("FormFormatEditor", "NegativePattern").Replace(":", "");
            this.labelPositivePattern.Text = StiLocalization.Get("FormFormatEditor", "PositivePattern").Replace(":", "");
            this.labelPercentageSymbol.Text = StiLocalization.Get("FormFormatEditor", "PercentageSymbol").Replace(":", "");
        }

        /// <summary>
        /// PART_EditableTextBox is present only in an editable combo's template; if it is not
        /// found, typing causes no update and only selection changes do.
        /// </summary>
        private void ComboBoxDecimalSeparator_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = ((ComboBox)sender).Template.FindName("PART_EditableTextBox", (sender as ComboBox)) as TextBox;
            if (combo != null)
            {
                // Every keystroke saves all settings and refreshes the sample.
                combo.TextChanged += (a, b) =>
                {
                    this.InvokeUpdateSample();
                };
            }
        }

        private void CheckBoxUseGroupSeparator_Checked(object sender, RoutedEventArgs e)
        {
            this.InvokeUpdateSample();
        }

        private void IntUpDownDecimalDigits_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.InvokeUpdateSample();
        }

        private void IntUpDownGroupSize_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.InvokeUpdateSample();
        }

        /// <summary>
        /// When local setting is turned on, all fields are disabled first and CheckStateEnable then
        /// re-enables those whose check box is checked. When it is turned off, all fields are
        /// enabled and the check boxes are hidden.
        /// </summary>
        private void CheckBoxUseLocalSetting_Checked(object sender, RoutedEventArgs e)
        {
            this.intUpDownDecimalDigits.IsEnabled = 
                this.comboBoxDecimalSeparator.IsEnabled =
                this.comboBoxNegativePattern.IsEnabled =
                this.cbGroupSeparator.IsEnabled =
                this.comboBoxPositivePattern.IsEnabled =
                this.comboBoxPercentageSymbol.IsEnabled =
                this.intUpDownGroupSize.IsEnabled = !this.checkBoxUseLocalSetting.IsChecked.GetValueOrDefault();

            this.CheckStateVisible();

            // The sample is raised before CheckStateEnable runs, so the State rebuild happens
            // after this save.
            this.InvokeUpdateSample();
            if (this.checkBoxUseLocalSetting.IsChecked.GetValueOrDefault())
            {
                this.CheckStateEnable();
            }
        }

        private void ComboBoxPattern_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.InvokeUpdateSample();
        }

        /// <summary>
        /// This handles the per-field check boxes. Enablement and State are updated before the
        /// sample is raised, so listeners see the new State.
        /// </summary>
        private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.CheckStateEnable();
            this.InvokeUpdateSample();
        }

        private void CheckStateVisible()
        {
            // Hidden, unlike Collapsed, keeps the boxes' layout space, so the fields do not shift
            // when the mode changes.
            var state = this.checkBoxUseLocalSetting.IsChecked.GetValueOrDefault() ? Visibility.Visible : Visibility.Hidden;
            this.checkPercentageSymbol.Visibility =
            this.checkDecimalDigits.Visibility =
            this.checkDecimalSeparator.Visibility =
            this.checkGroupSeparator.Visibility =
            this.checkGroupSize.Visibility =
            this.checkNegativePattern.Visibility =
            this.checkPositivePattern.Visibility = state;
        }

        /// <summary>
        /// Enablement follows the check boxes only in local-setting mode. State is rebuilt from all
        /// seven boxes in either mode, except while locked; for example, with only the decimal
        /// separator and positive pattern boxes checked, State becomes
        /// DecimalSeparator|PositivePattern.
        /// </summary>
        private void CheckStateEnable()
        {
            if (this.checkBoxUseLocalSetting.IsChecked.GetValueOrDefault())
            {
                this.intUpDownDecimalDigits.IsEnabled = this.checkDecimalDigits.IsChecked.GetValueOrDefault();
                this.comboBoxDecimalSeparator.IsEnabled = this.checkDecimalSeparator.IsChecked.GetValueOrDefault();
                this.cbGroupSeparator.IsEnabled = this.checkGroupSeparator.IsChecked.GetValueOrDefault();
                this.intUpDownGroupSize.IsEnabled = this.checkGroupSize.IsChecked.GetValueOrDefault();
                this.comboBoxPositivePattern.IsEnabled = this.checkPositivePattern.IsChecked.GetValueOrDefault();
                this.comboBoxNegativePattern.IsEnabled = this.checkNegativePattern.IsChecked.GetValueOrDefault();
                this.comboBoxPercentageSymbol.IsEnabled = this.checkPercentageSymbol.IsChecked.GetValueOrDefault();
            }

            if (!this.locked)
            {
                Stimulsoft.Report.Components.TextFormats.StiTextFormatState state = Stimulsoft.Report.Components.TextFormats.StiTextFormatState.None;

                if (this.checkDecimalDigits.IsChecked.GetValueOrDefault()) { state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.DecimalDigits; }
                if (this.checkDecimalSeparator.IsChecked.GetValueOrDefault()) { state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.DecimalSeparator; }
                if (this.checkGroupSeparator.IsChecked.GetValueOrDefault()) { state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.GroupSeparator; }
                if (this.checkGroupSize.IsChecked.GetValueOrDefault()) { state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.GroupSize; }
                if (this.checkNegativePattern.IsChecked.GetValueOrDefault()) { state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.NegativePattern; }
                if (this.checkPositivePattern.IsChecked.GetValueOrDefault()) { state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.PositivePattern; }
                if (this.checkPercentageSymbol.IsChecked.GetValueOrDefault()) { state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.PercentageSymbol; }

                this.service.State = state;
            }
        }
    }
    #endregion
}
