/*
 * A WPF user control that edits a currency format service in place. The constructor copies the
 * service's State flags and its values into checkboxes, combo boxes and numeric spinners while
 * `locked` is true. It then unlocks and brings visibility and enabled state in line with what was
 * loaded. Each edit handler calls InvokeUpdateSample, which first writes every control back into
 * the service through SaveSettings and then raises UpdateSample so a listener can refresh a
 * sample. Override and flag checkboxes route through CheckStateEnable, which recomputes the
 * service's State bit flags. SaveSettings and CheckStateEnable both write nothing while `locked`
 * is true.
 */
namespace Stimulsoft.Report.WpfDesign
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCurrencyEditor : System.Windows.Controls.UserControl, IStiFormatEditor
    {
        
        #region Fields
        /// <summary>
        /// The service being edited; every write goes straight into this object. In design mode the
        /// constructor returns before assigning it, so it stays null there.
        /// </summary>
        private Stimulsoft.Report.Components.TextFormats.StiCurrencyFormatService service;
        
        /// <summary>
        /// True while the constructor fills the controls. Setting IsChecked, Text or Value there
        /// can fire change handlers, and this flag stops SaveSettings and CheckStateEnable from
        /// writing half-loaded control values back into the service.
        /// </summary>
        private bool locked;
        #endregion
        
        #region Methods
        /// <summary>
        /// Raised only after the control values have been copied into the service, so a subscriber
        /// can read the service to redraw a sample.
        /// </summary>
        public event System.EventHandler UpdateSample;
        
        /// <summary>
        /// SaveSettings must run before the event so subscribers see current values. While locked,
        /// the save is skipped but the event is still raised.
        /// </summary>
        public void InvokeUpdateSample()
        {
            this.SaveSettings();
            if ((this.UpdateSample != null))
            {
                UpdateSample(this, System.EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Copies all nine control values, including fields whose override checkbox is cleared, so
        /// the service keeps the last shown value either way.
        /// </summary>
        public void SaveSettings()
        {
            if (((this.locked == false)
                        && (this.service != null)))
            {
                // A null (indeterminate) IsChecked is read as false.
                this.service.UseGroupSeparator = this.cbUseGroupSeparator.IsChecked.GetValueOrDefault();
                this.service.UseLocalSetting = this.cbUseLocalSetting.IsChecked.GetValueOrDefault();
                // Text values are copied as typed, with no check, so an empty string is stored
                // as-is.
                this.service.DecimalSeparator = this.cbDecimalSeparator.Text;
                this.service.DecimalDigits = this.nsDecimalDigits.Value;
                this.service.GroupSeparator = this.cbGroupSeparator.Text;
                this.service.GroupSize = this.nsGroupSize.Value;
                this.service.Symbol = this.cbCurrencySymbol.Text;
                // SelectedIndex is -1 when nothing is selected, and that value is written to the
                // pattern properties unchanged.
                this.service.PositivePattern = this.cbPositivePattern.SelectedIndex;
                this.service.NegativePattern = this.cbNegativePattern.SelectedIndex;
            }
        }
        
        /// <summary>
        /// Replaces the captions of checkboxes and labels with strings from the "FormFormatEditor"
        /// localization group. The constructor calls it once, after the values are loaded.
        /// </summary>
        void Localize()
        {
            this.cbUseGroupSeparator.Content = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "UseGroupSeparator");
            this.cbUseLocalSetting.Content = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "UseLocalSetting");
            this.checkBoxUseAbbreviation.Content = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "UseAbbreviation");
            this.checkBoxNegativeInRed.Content = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "NegativeInRed");
            this.lbCurrencySymbol.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "CurrencySymbol");
            this.lbDecimalDigits.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "DecimalDigits");
            this.lbDecimalSeparator.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "DecimalSeparator");
            this.lbGroupSeparator.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "GroupSeparator");
            this.lbGroupSize.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "GroupSize");
            this.lbNegativePattern.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "NegativePattern");
            this.lbPositivePattern.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "PositivePattern");
        }
        
        /// <summary>
        /// Shows the per-field override checkboxes only while the local-setting box is checked.
        /// Otherwise they are collapsed, which also frees their layout space.
        /// </summary>
        private void CheckStateVisible()
        {
            System.Windows.Visibility visibility = this.cbUseLocalSetting.IsChecked.GetValueOrDefault() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            this.checkCurrencySymbol.Visibility = visibility;
            this.checkDecimalDigits.Visibility = visibility;
            this.checkDecimalSeparator.Visibility = visibility;
            this.checkGroupSeparator.Visibility = visibility;
            this.checkGroupSize.Visibility = visibility;
            this.checkNegativePattern.Visibility = visibility;
            this.checkPositivePattern.Visibility = visibility;
        }
        
        /// <summary>
        /// With the local setting on, each field is editable only while its own override checkbox
        /// is checked. The service State is rebuilt from all checkboxes only in that mode; with the
        /// local setting off, only the abbreviation and red negatives flags of State are updated.
        /// </summary>
        private void CheckStateEnable()
        {
            // Skipped during construction; the constructor calls this once more after unlocking,
            // so the final state still gets computed.
            if ((this.locked == false))
            {
                if (this.cbUseLocalSetting.IsChecked.GetValueOrDefault())
                {
                    // Each field is enabled exactly when its own override box is checked, for
                    // example with only checkGroupSize checked only nsGroupSize can be edited.
                    this.nsDecimalDigits.IsEnabled = this.checkDecimalDigits.IsChecked.GetValueOrDefault();
                    this.cbDecimalSeparator.IsEnabled = this.checkDecimalSeparator.IsChecked.GetValueOrDefault();
                    this.cbGroupSeparator.IsEnabled = this.checkGroupSeparator.IsChecked.GetValueOrDefault();
                    this.nsGroupSize.IsEnabled = this.checkGroupSize.IsChecked.GetValueOrDefault();
                    this.cbPositivePattern.IsEnabled = this.checkPositivePattern.IsChecked.GetValueOrDefault();
                    this.cbNegativePattern.IsEnabled = this.checkNegativePattern.IsChecked.GetValueOrDefault();
                    this.cbCurrencySymbol.IsEnabled = this.checkCurrencySymbol.IsChecked.GetValueOrDefault();
                    // Starts from zero so that any flag whose checkbox is cleared ends up cleared.
                    // For example, with only the decimal-digits and red-negatives boxes checked,
                    // State becomes DecimalDigits | NegativeInRed.
                    Stimulsoft.Report.Components.TextFormats.StiTextFormatState textFormatState = 0;
                    if (this.checkDecimalDigits.IsChecked.GetValueOrDefault())
                    {
                        textFormatState |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.DecimalDigits;
                    }
                    if (this.checkDecimalSeparator.IsChecked.GetValueOrDefault())
                    {
                        textFormatState |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.DecimalSeparator;
                    }
                    if (this.checkGroupSeparator.IsChecked.GetValueOrDefault())
                    {
                        textFormatState |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.GroupSeparator;
                    }
                    if (this.checkGroupSize.IsChecked.GetValueOrDefault())
                    {
                        textFormatState |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.GroupSize;
                    }
                    if (this.checkNegativePattern.IsChecked.GetValueOrDefault())
                    {
                        textFormatState |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.NegativePattern;
                    }
                    if (this.checkPositivePattern.IsChecked.GetValueOrDefault())
                    {
                        textFormatState |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.PositivePattern;
                    }
                    if (this.checkCurrencySymbol.IsChecked.GetValueOrDefault())
                    {
                        textFormatState |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.CurrencySymbol;
                    }
                    if (this.checkBoxUseAbbreviation.IsChecked.GetValueOrDefault())
                    {
                        textFormatState |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.UseAbbreviation;
                    }
                    if (this.checkBoxNegativeInRed.IsChecked.GetValueOrDefault())
                    {
                        textFormatState |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.NegativeInRed;
                    }
                    this.service.State = textFormatState;
                }
                else
                {
                    // Clears only the two flags that the still-visible checkboxes control and
                    // keeps the per-field override bits as they were. For example, a State of
                    // GroupSize | UseAbbreviation with the abbreviation box cleared becomes
                    // GroupSize.
                    var textFormatState = this.service.State & ~(Stimulsoft.Report.Components.TextFormats.StiTextFormatState.UseAbbreviation | Stimulsoft.Report.Components.TextFormats.StiTextFormatState.NegativeInRed);
                    if (this.checkBoxUseAbbreviation.IsChecked.GetValueOrDefault())
                    {
                        textFormatState |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.UseAbbreviation;
                    }
                    if (this.checkBoxNegativeInRed.IsChecked.GetValueOrDefault())
                    {
                        textFormatState |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.NegativeInRed;
                    }
                    this.service.State = textFormatState;
                }
            }
        }
        
        /// <summary>
        /// Recomputes enablement and State without saving or raising UpdateSample, unlike
        /// CheckBoxState_CheckedChanged.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            this.CheckStateEnable();
        }
        
        /// <summary>
        /// Shared Loaded handler for the three editable combo boxes. It finds the inner text box
        /// named PART_EditableTextBox in the template and hooks its TextChanged, so typing also
        /// refreshes the sample, not only picking an item.
        /// </summary>
        private void cbDecimalSeparatorLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var textBox = ((System.Windows.Controls.ComboBox)sender).Template.FindName("PART_EditableTextBox", sender as System.Windows.Controls.ComboBox) as System.Windows.Controls.TextBox;
            // If the template has no such part, nothing is hooked and only other events refresh
            // the sample.
            if (textBox != null)
            {
                textBox.TextChanged += (_, __) => this.InvokeUpdateSample();
            }
        }
        
        private void cbUseGroupSeparatorChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InvokeUpdateSample();
        }
        
        private void nsDecimalDigitsValueChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InvokeUpdateSample();
        }
        
        private void nsGroupSize_ValueChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InvokeUpdateSample();
        }
        
        /// <summary>
        /// With local setting on, all seven fields are first disabled; CheckStateEnable then
        /// re-enables those whose override box is checked. With it off, all fields are enabled and
        /// the override boxes are collapsed.
        /// </summary>
        private void cbUseLocalSettingChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.nsGroupSize.IsEnabled = !this.cbUseLocalSetting.IsChecked.GetValueOrDefault();
            this.cbGroupSeparator.IsEnabled = !this.cbUseLocalSetting.IsChecked.GetValueOrDefault();
            this.cbPositivePattern.IsEnabled = !this.cbUseLocalSetting.IsChecked.GetValueOrDefault();
            this.cbNegativePattern.IsEnabled = !this.cbUseLocalSetting.IsChecked.GetValueOrDefault();
            this.cbDecimalSeparator.IsEnabled = !this.cbUseLocalSetting.IsChecked.GetValueOrDefault();
            this.cbCurrencySymbol.IsEnabled = !this.cbUseLocalSetting.IsChecked.GetValueOrDefault();
            this.nsDecimalDigits.IsEnabled = !this.cbUseLocalSetting.IsChecked.GetValueOrDefault();
            // Order matters: visibility first, then enablement and State, and last the save and
            // notify, so the saved State already reflects the new mode.
            this.CheckStateVisible();
            this.CheckStateEnable();
            this.InvokeUpdateSample();
        }
        
        private void cbNegativePatternSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.InvokeUpdateSample();
        }
        
        private void cbPositivePatternSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.InvokeUpdateSample();
        }
        
        /// <summary>
        /// Used by the checkboxes that change State. It updates enablement and flags before saving
        /// and notifying, so the sample sees the new State.
        /// </summary>
        private void CheckBoxState_CheckedChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            this.CheckStateEnable();
            this.InvokeUpdateSample();
        }
        
        /// <summary>
        /// Loads the service into the controls under the lock, fills the currency symbol list,
        /// hooks the combo box text editors, localizes the captions, then unlocks and syncs.
        /// </summary>
        public StiCurrencyEditor(Stimulsoft.Report.Components.TextFormats.StiCurrencyFormatService service)
        {
            this.InitializeComponent();
            // Inside a visual designer it returns right after InitializeComponent, leaving service
            // null and locked false.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            this.service = service;
            this.locked = true;
            // Each flag is tested with bitwise AND against zero. For example, State =
            // DecimalDigits | CurrencySymbol checks only checkDecimalDigits and
            // checkCurrencySymbol.
            this.checkDecimalDigits.IsChecked = (((service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.DecimalDigits) 
                        > 0));
            this.checkDecimalSeparator.IsChecked = (((service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.DecimalSeparator) 
                        > 0));
            this.checkGroupSeparator.IsChecked = (((service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.GroupSeparator) 
                        > 0));
            this.checkGroupSize.IsChecked = (((service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.GroupSize) 
                        > 0));
            this.checkPositivePattern.IsChecked = (((service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.PositivePattern) 
                        > 0));
            this.checkNegativePattern.IsChecked = (((service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.NegativePattern) 
                        > 0));
            this.checkCurrencySymbol.IsChecked = (((service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.CurrencySymbol) 
                        > 0));
            this.checkBoxUseAbbreviation.IsChecked = (((service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.UseAbbreviation) 
                        > 0));
            this.checkBoxNegativeInRed.IsChecked = (((service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.NegativeInRed) 
                        > 0));
            // The values are set after the flag checkboxes, still under the lock, so any handler
            // these setters trigger cannot overwrite the service.
            this.cbUseGroupSeparator.IsChecked = service.UseGroupSeparator;
            this.cbUseLocalSetting.IsChecked = service.UseLocalSetting;
            this.cbDecimalSeparator.Text = service.DecimalSeparator;
            this.nsDecimalDigits.Value = service.DecimalDigits;
            this.cbGroupSeparator.Text = service.GroupSeparator;
            this.nsGroupSize.Value = service.GroupSize;
            this.cbCurrencySymbol.Text = service.Symbol;
            this.cbPositivePattern.SelectedIndex = service.PositivePattern;
            this.cbNegativePattern.SelectedIndex = service.NegativePattern;
            // The current culture's symbol is put first in the list, followed by fixed symbols
            // added as chars and one added as a string.
            string currencySymbol = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
            this.cbCurrencySymbol.Items.Add(currencySymbol);
            this.cbCurrencySymbol.Items.Add('$');
            this.cbCurrencySymbol.Items.Add('€');
            this.cbCurrencySymbol.Items.Add('¢');
            this.cbCurrencySymbol.Items.Add('£');
            this.cbCurrencySymbol.Items.Add('¤');
            this.cbCurrencySymbol.Items.Add('¥');
            this.cbCurrencySymbol.Items.Add('₣');
            this.cbCurrencySymbol.Items.Add('₤');
            this.cbCurrencySymbol.Items.Add('₧');
            this.cbCurrencySymbol.Items.Add('₪');
            this.cbCurrencySymbol.Items.Add('₫');
            this.cbCurrencySymbol.Items.Add('฿');
            this.cbCurrencySymbol.Items.Add('₠');
            this.cbCurrencySymbol.Items.Add('₡');
            this.cbCurrencySymbol.Items.Add('₢');
            this.cbCurrencySymbol.Items.Add('₥');
            this.cbCurrencySymbol.Items.Add('₦');
            this.cbCurrencySymbol.Items.Add('₨');
            this.cbCurrencySymbol.Items.Add('₩');
            this.cbCurrencySymbol.Items.Add('₫');
            this.cbCurrencySymbol.Items.Add("R$");
            this.cbCurrencySymbol.Items.Add('⃁');
            // The same handler serves all three editable combo boxes; it runs when each box is
            // loaded, which happens after the constructor returns.
            this.cbDecimalSeparator.Loaded += cbDecimalSeparatorLoaded;
            this.cbGroupSeparator.Loaded += cbDecimalSeparatorLoaded;
            this.cbCurrencySymbol.Loaded += cbDecimalSeparatorLoaded;
            this.Localize();
            // Unlocked only once every control is filled. The two calls that follow align
            // visibility, enablement and State with the loaded checkboxes; the constructor never
            // raises UpdateSample.
            this.locked = false;
            this.CheckStateVisible();
            this.CheckStateEnable();
        }
        #endregion
    }
}
