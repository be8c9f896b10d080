/*
 * Shows and edits the settings of a percentage format service in a WPF panel. The constructor
 * copies the service's values into the controls while a lock flag is set, so their change handlers
 * cannot write half-loaded values back. Later control changes go through InvokeUpdateSample, which
 * copies every control value into the service and then raises UpdateSample. When the local-setting
 * box is checked, a checkbox appears beside each field, and the checked ones are combined into the
 * service's State flags and enable their matching inputs.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Report.WpfDesign;

[DesignTimeVisible(false)]
public partial class StiPercentageEditor : UserControl, IStiFormatEditor
{
    /// <summary>
    /// The format object edited in place. It stays null in design mode, because the constructor
    /// returns before assigning it.
    /// </summary>
    private StiPercentageFormatService service;
    /// <summary>
    /// True only while the constructor loads values into the controls. SaveSettings and
    /// CheckStateEnable return early while it is set.
    /// </summary>
    private bool locked;

    public event EventHandler UpdateSample;

    public void InvokeUpdateSample()
    {
        // Settings are saved before the event is raised, so subscribers that read the service see
        // the current control values.
        SaveSettings();
        this.UpdateSample?.Invoke(this, EventArgs.Empty);
    }

    public void SaveSettings()
    {
        if (locked || service == null)
            return;

        this.service.UseGroupSeparator = this.cbUseGroupSeparator.IsChecked.GetValueOrDefault();
        this.service.UseLocalSetting = this.cbUseLocalSetting.IsChecked.GetValueOrDefault();
        this.service.DecimalSeparator = this.cbDecimalSeparator.Text;
        this.service.DecimalDigits = this.nsDecimalDigits.Value;
        this.service.GroupSeparator = this.cbGroupSeparator.Text;
        this.service.GroupSize = this.nsGroupSize.Value;
        // A SelectedIndex of -1, meaning nothing is selected, is stored unchanged.
        this.service.NegativePattern = this.cbNegativePattern.SelectedIndex;
        this.service.PositivePattern = this.cbPositivePattern.SelectedIndex;
        // Uses the selected item's content when the selection is a ContentControl such as a
        // ComboBoxItem, and otherwise the typed text, so a custom symbol typed into the box is
        // kept.
        this.service.Symbol = this.cbPercentageSymbol.SelectedItem is ContentControl symbolItem
            ? symbolItem.Content.ToString()
            : this.cbPercentageSymbol.Text;
    }

    private void Localize()
    {
        this.cbUseGroupSeparator.Content = StiLocalization.Get("FormFormatEditor", "UseGroupSeparator");
        this.cbUseLocalSetting.Content = StiLocalization.Get("FormFormatEditor", "UseLocalSetting");
        this.lbDecimalDigits.Text = StiLocalization.Get("FormFormatEditor", "DecimalDigits");
        this.lbDecimalSeparator.Text = StiLocalization.Get("FormFormatEditor", "DecimalSeparator");
        this.lbGroupSeparator.Text = StiLocalization.Get("FormFormatEditor", "GroupSeparator");
        this.lbGroupSize.Text = StiLocalization.Get("FormFormatEditor", "GroupSize");
        this.lbNegativePattern.Text = StiLocalization.Get("FormFormatEditor", "NegativePattern");
        this.lbPositivePattern.Text = StiLocalization.Get("FormFormatEditor", "PositivePattern");
        this.lbPercentageSymbol.Text = StiLocalization.Get("FormFormatEditor", "PercentageSymbol");
    }

    private void CheckStateVisible()
    {
        // The per-field checkboxes appear only in local-setting mode and are collapsed otherwise.
        Visibility visibility = this.cbUseLocalSetting.IsChecked.GetValueOrDefault() ? Visibility.Visible : Visibility.Collapsed;
        var visible = visibility;
        this.checkPositivePattern.Visibility = visible;
        this.checkNegativePattern.Visibility = visible;
        this.checkGroupSize.Visibility = visible;
        this.checkGroupSeparator.Visibility = visible;
        this.checkDecimalSeparator.Visibility = visible;
        this.checkDecimalDigits.Visibility = visible;
        this.checkPercentageSymbol.Visibility = visible;
    }

    private void CheckStateEnable()
    {
        // Outside local-setting mode, State is left unchanged, and cbUseLocalSettingChecked sets
        // the inputs' enabled state instead.
        if (locked || !this.cbUseLocalSetting.IsChecked.GetValueOrDefault())
            return;

        // Each checked box contributes its flag and each unchecked box contributes 0. For example,
        // checking only the decimal-digits and group-size boxes gives DecimalDigits | GroupSize.
        service.State =
            (this.checkDecimalDigits.IsChecked.GetValueOrDefault() ? StiTextFormatState.DecimalDigits : 0) |
            (this.checkDecimalSeparator.IsChecked.GetValueOrDefault() ? StiTextFormatState.DecimalSeparator : 0) |
            (this.checkGroupSeparator.IsChecked.GetValueOrDefault() ? StiTextFormatState.GroupSeparator : 0) |
            (this.checkGroupSize.IsChecked.GetValueOrDefault() ? StiTextFormatState.GroupSize : 0) |
            (this.checkNegativePattern.IsChecked.GetValueOrDefault() ? StiTextFormatState.NegativePattern : 0) |
            (this.checkPositivePattern.IsChecked.GetValueOrDefault() ? StiTextFormatState.PositivePattern : 0) |
            (this.checkPercentageSymbol.IsChecked.GetValueOrDefault() ? StiTextFormatState.PercentageSymbol : 0);
        // Each input can be edited only while its own checkbox is checked.
        this.nsDecimalDigits.IsEnabled = this.checkDecimalDigits.IsChecked.GetValueOrDefault();
        this.cbDecimalSeparator.IsEnabled = this.checkDecimalSeparator.IsChecked.GetValueOrDefault();
        this.cbGroupSeparator.IsEnabled = this.checkGroupSeparator.IsChecked.GetValueOrDefault();
        this.nsGroupSize.IsEnabled = this.checkGroupSize.IsChecked.GetValueOrDefault();
        this.cbPositivePattern.IsEnabled = this.checkPositivePattern.IsChecked.GetValueOrDefault();
        this.cbNegativePattern.IsEnabled = this.checkNegativePattern.IsChecked.GetValueOrDefault();
        this.cbPercentageSymbol.IsEnabled = this.checkPercentageSymbol.IsChecked.GetValueOrDefault();
    }

    private void checkBox_CheckedChanged(object sender, EventArgs e)
    {
        this.CheckStateEnable();
    }

    private void cbDecimalSeparatorLoaded(object sender, RoutedEventArgs e)
    {
        // Looks up the editable text box inside the combo box template by its part name. This
        // makes typed text refresh the sample, not just selection changes. The same handler serves
        // the decimal separator, group separator and symbol boxes.
        if ((((Control)sender).Template.FindName("PART_EditableTextBox", sender as ComboBox) is TextBox textBox))
            textBox.TextChanged += (_, _) => this.InvokeUpdateSample();
    }

    private void cbUseGroupSeparatorChecked(object sender, RoutedEventArgs e)
    {
        this.InvokeUpdateSample();
    }

    private void nsDecimalDigitsValueChanged(object sender, RoutedEventArgs e)
    {
        this.InvokeUpdateSample();
    }

    private void nsGroupSizeValueChanged(object sender, RoutedEventArgs e)
    {
        this.InvokeUpdateSample();
    }

    private void cbUseLocalSettingChecked(object sender, RoutedEventArgs e)
    {
        var local = this.cbUseLocalSetting.IsChecked.GetValueOrDefault();
        // In local mode every input is disabled first, then CheckStateEnable re-enables the ones
        // whose checkbox is checked. Outside local mode every input is enabled, and
        // CheckStateEnable returns early.
        this.nsGroupSize.IsEnabled = this.cbPercentageSymbol.IsEnabled =
        this.cbPositivePattern.IsEnabled =
        this.cbGroupSeparator.IsEnabled =
        this.cbNegativePattern.IsEnabled =
        this.cbDecimalSeparator.IsEnabled =
        this.nsDecimalDigits.IsEnabled = !local;

        // Visibility is updated first, then enabling, so the sample is refreshed only after the
        // controls reflect the new mode.
        this.CheckStateVisible();
        this.CheckStateEnable();
        this.InvokeUpdateSample();
    }

    private void cbPatternSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        this.InvokeUpdateSample();
    }

    public StiPercentageEditor(StiPercentageFormatService service)
    {
        this.InitializeComponent();
        // Inside a visual designer the control only builds its UI, and the service stays null.
        if (DesignerProperties.GetIsInDesignMode(this))
            return;

        this.service = service;
        locked = true;
        // Each checkbox starts checked when its flag is set in the service's State.
        this.checkDecimalDigits.IsChecked = new bool?((service.State & StiTextFormatState.DecimalDigits) > 0);
        this.checkDecimalSeparator.IsChecked = new bool?((service.State & StiTextFormatState.DecimalSeparator) > 0);
        this.checkGroupSeparator.IsChecked = new bool?((service.State & StiTextFormatState.GroupSeparator) > 0);
        this.checkGroupSize.IsChecked = new bool?((service.State & StiTextFormatState.GroupSize) > 0);
        this.checkPositivePattern.IsChecked = new bool?((service.State & StiTextFormatState.PositivePattern) > 0);
        this.checkNegativePattern.IsChecked = new bool?((service.State & StiTextFormatState.NegativePattern) > 0);
        this.checkPercentageSymbol.IsChecked = new bool?((service.State & StiTextFormatState.PercentageSymbol) > 0);
        this.cbUseGroupSeparator.IsChecked = new bool?(service.UseGroupSeparator);
        this.cbUseLocalSetting.IsChecked = new bool?(service.UseLocalSetting);
        this.cbDecimalSeparator.Text = service.DecimalSeparator;
        this.nsDecimalDigits.Value = service.DecimalDigits;
        this.cbGroupSeparator.Text = service.GroupSeparator;
        this.nsGroupSize.Value = service.GroupSize;
        this.cbPositivePattern.SelectedIndex = service.PositivePattern;
        this.cbNegativePattern.SelectedIndex = service.NegativePattern;
        // The symbol is restored through Text, not through the selection.
        this.cbPercentageSymbol.Text = service.Symbol;
        // The editable text box is part of the template, so these hooks wait for Loaded, when the
        // template has been applied.
        this.cbDecimalSeparator.Loaded += cbDecimalSeparatorLoaded;
        this.cbGroupSeparator.Loaded += cbDecimalSeparatorLoaded;
        this.cbPercentageSymbol.Loaded += cbDecimalSeparatorLoaded;
        this.Localize();
        // Unlocks first, so the next two calls take effect. They set the initial visibility and
        // enabled states, and they rebuild State from the checkboxes that were just loaded from
        // it.
        locked = false;
        this.CheckStateVisible();
        this.CheckStateEnable();
    }
}
