/*
 * Binds a WPF editor panel to a StiCurrencyFormatService. The constructor loads the service's
 * values and State flags into check boxes, combo boxes and numeric spinners. The change handlers
 * write each edit straight back to the service and raise UpdateSample so a listener can redraw its
 * sample. The shared locked flag stops those handlers from writing back while the constructor
 * fills the controls. Per-field override check boxes are shown only when local settings are used.
 * Each field's editor is enabled when its box is checked or local settings are off, and the
 * checked boxes are rebuilt into the service's State flags.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;

namespace ObtaFen
{
	[DesignTimeVisible(false)]
	public partial class StiCurrencyEditor :  UserControl, IStiFormatEditor
	{
		/// <summary>
		/// Stays null when the control is built in design mode, because the constructor returns
		/// before assigning it.
		/// </summary>
		private readonly StiCurrencyFormatService service;
		/// <summary>
		/// Starts true so that values assigned to controls during construction are not echoed back
		/// into the service; every guarded handler returns at once while it is true.
		/// </summary>
		private bool locked = true;

        public StiCurrencyEditor(StiCurrencyFormatService service)
		{
			InitializeComponent();
			// In the designer there is no service to read, so all population is skipped.
			if (DesignerProperties.GetIsInDesignMode(this)) return;

			this.service = service;

			#region Lists

            this.comboBoxPositivePattern.ItemsSource = new[] { "$n", "n$", "$ n", "n $" };
            this.comboBoxNegativePattern.ItemsSource = new[] { "($n)", "-$n", "$-n", "$n-", "(n$)", "-n$", "n-$", "n$-", "-n $", "-$ n", "n $-", "$ n-", "$ -n", "n- $", "($ n)", "(n $)" };
            this.comboBoxDecimalSeparator.ItemsSource = new[] { ".", "," };
            this.comboBoxGroupSeparator.ItemsSource = new[] { "", ".", "," };

			#endregion

			#region CheckBoxStateState

			// Each box reflects one bit of the State flags. For example, a State holding only
			// GroupSize and NegativeInRed checks exactly those two boxes. These assignments run
			// while locked is true, so CheckEnabledState returns early instead of rebuilding State
			// from a half-filled set of boxes.
			this.checkBoxDecimalDigits.IsChecked = (service.State & StiTextFormatState.DecimalDigits) > 0;
			this.checkBoxDecimalSeparator.IsChecked = (service.State & StiTextFormatState.DecimalSeparator) > 0;
			this.checkBoxGroupSeparator.IsChecked = (service.State & StiTextFormatState.GroupSeparator) > 0;
			this.checkBoxGroupSize.IsChecked = (service.State & StiTextFormatState.GroupSize) > 0;
            this.checkBoxPositivePattern.IsChecked = (service.State & StiTextFormatState.PositivePattern) > 0;
            this.checkBoxNegativePattern.IsChecked = (service.State & StiTextFormatState.NegativePattern) > 0;
            this.checkBoxCurrencySymbol.IsChecked = (service.State & StiTextFormatState.CurrencySymbol) > 0;
            this.checkBoxUseAbbreviation.IsChecked = (service.State & StiTextFormatState.UseAbbreviation) > 0;
            this.checkBoxNegativeInRed.IsChecked = (service.State & StiTextFormatState.NegativeInRed) > 0;

			// Unlocked only around the next two assignments, so guarded handlers triggered by
			// these check boxes run in full rather than being skipped.
			locked = false;

			#endregion
			
			this.checkBoxUseGroupSeparator.IsChecked = service.UseGroupSeparator;
			this.checkBoxUseLocalSetting.IsChecked = service.UseLocalSetting;

			// Relocked so the value, text and index assignments below do not write back into the
			// service or raise UpdateSample.
			locked = true;

			this.comboBoxDecimalSeparator.Text = service.DecimalSeparator;
			this.numericUpDownDecimalDigits.Value = service.DecimalDigits;

			this.comboBoxGroupSeparator.Text = service.GroupSeparator;
			this.numericUpDownGroupSize.Value = service.GroupSize;

			this.comboBoxCurrencySymbol.Text = service.Symbol;
			// The patterns are stored as indexes into the lists assigned above. For example,
			// PositivePattern 2 selects "$ n" and NegativePattern 1 selects "-$n".
			this.comboBoxPositivePattern.SelectedIndex = service.PositivePattern;
			this.comboBoxNegativePattern.SelectedIndex = service.NegativePattern;

			// The current culture's own symbol is listed first, ahead of the fixed set; the text
			// was already set from service.Symbol, so adding items does not change the chosen
			// symbol.
			this.comboBoxCurrencySymbol.Items.Add(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);
			this.comboBoxCurrencySymbol.Items.Add('$');
			this.comboBoxCurrencySymbol.Items.Add('€');
			this.comboBoxCurrencySymbol.Items.Add('¢');
			this.comboBoxCurrencySymbol.Items.Add('£');
			this.comboBoxCurrencySymbol.Items.Add('¤');
			this.comboBoxCurrencySymbol.Items.Add('¥');
			this.comboBoxCurrencySymbol.Items.Add('₣');
			this.comboBoxCurrencySymbol.Items.Add('₤');
			this.comboBoxCurrencySymbol.Items.Add('₧');
			this.comboBoxCurrencySymbol.Items.Add('₪');
			this.comboBoxCurrencySymbol.Items.Add('₫');
			this.comboBoxCurrencySymbol.Items.Add('฿');
			this.comboBoxCurrencySymbol.Items.Add('₠');
			this.comboBoxCurrencySymbol.Items.Add('₡');
			this.comboBoxCurrencySymbol.Items.Add('₢');
			this.comboBoxCurrencySymbol.Items.Add('₥');
			this.comboBoxCurrencySymbol.Items.Add('₦');
			this.comboBoxCurrencySymbol.Items.Add('₨');
			this.comboBoxCurrencySymbol.Items.Add('₹');
			this.comboBoxCurrencySymbol.Items.Add('₩');
			this.comboBoxCurrencySymbol.Items.Add('₽');
			this.comboBoxCurrencySymbol.Items.Add('₿');
			this.comboBoxCurrencySymbol.Items.Add('Ξ');
			this.comboBoxCurrencySymbol.Items.Add("R$");
		    this.comboBoxCurrencySymbol.Items.Add('⃁');

			// Run once here so the override boxes start hidden or shown to match the loaded
			// UseLocalSetting value.
			CheckVisibleState();

            // The editable text box inside each combo exists only once its template is applied, so
            // the lookup is deferred to Loaded.
            this.comboBoxDecimalSeparator.Loaded += ComboBoxDecimalSeparator_Loaded;
            this.comboBoxGroupSeparator.Loaded += ComboBoxGroupSeparator_Loaded;
            this.comboBoxPositivePattern.Loaded += ComboBoxPositivePattern_Loaded;
            this.comboBoxNegativePattern.Loaded += ComboBoxNegativePattern_Loaded;
            this.comboBoxCurrencySymbol.Loaded += ComboBoxCurrencySymbol_Loaded;

			this.Localize();
			// From here on, user edits flow through the handlers into the service.
			locked = false;		
		}
		
		#region StiFormatEditorControl Implements

	    public event EventHandler UpdateSample;
	    public void InvokeUpdateSample()
		{
		    // The panel itself is the sender; with no subscribers nothing happens.
		    UpdateSample?.Invoke(this, EventArgs.Empty);
		}

		public void SaveSettings()
		{
		}
		
		private void Localize()
		{
			this.checkBoxUseGroupSeparator.Content = StiLocalization.Get("FormFormatEditor", "UseGroupSeparator");
			this.checkBoxUseLocalSetting.Content = StiLocalization.Get("FormFormatEditor", "UseLocalSetting");
			this.checkBoxUseAbbreviation.Content = StiLocalization.Get("FormFormatEditor", "UseAbbreviation");
            this.checkBoxNegativeInRed.Content = StiLocalization.Get("FormFormatEditor", "NegativeInRed");
			
			// The colon is stripped from each localized label text. For example, "Group Size:"
			// becomes "Group Size".
			this.labelCurrencySymbol.Text = StiLocalization.Get("FormFormatEditor", "CurrencySymbol").Replace(":", "");
			this.labelDecimalDigits.Text = StiLocalization.Get("FormFormatEditor", "DecimalDigits").Replace(":", "");
			this.labelDecimalSeparator.Text = StiLocalization.Get("FormFormatEditor", "DecimalSeparator").Replace(":", "");
			this.labelGroupSeparator.Text = StiLocalization.Get("FormFormatEditor", "GroupSeparator").Replace(":", "");
			this.labelGroupSize.Text = StiLocalization.Get("FormFormatEditor", "GroupSize").Replace(":", "");
			this.labelNegativePattern.Text = StiLocalization.Get("FormFormatEditor", "NegativePattern").Replace(":", "");
			this.labelPositivePattern.Text = StiLocalization.Get("FormFormatEditor", "PositivePattern").Replace(":", "");
		}
		
		/// <summary>
		/// Only digits, group size, separators and symbol are copied here. Patterns,
		/// UseGroupSeparator, UseLocalSetting and the State flags reach the service only through
		/// the change handlers.
		/// </summary>
		public void ApplyChanges()
		{
			service.DecimalDigits = this.numericUpDownDecimalDigits.Value;
            service.GroupSize = this.numericUpDownGroupSize.Value;

            service.GroupSeparator = this.comboBoxGroupSeparator.Text;
            service.DecimalSeparator = this.comboBoxDecimalSeparator.Text;

            service.Symbol = this.comboBoxCurrencySymbol.Text;
		}
		
		private void CheckVisibleState()
		{
			// A null (indeterminate) IsChecked counts as unchecked, so the override boxes collapse
			// and take no layout space.
			var visible = this.checkBoxUseLocalSetting.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            // The abbreviation and negative-in-red boxes are not touched here and keep their own
            // visibility.
            this.checkBoxDecimalDigits.Visibility = visible;
            this.checkBoxDecimalSeparator.Visibility = visible;
            this.checkBoxGroupSeparator.Visibility = visible;
            this.checkBoxGroupSize.Visibility = visible;
            this.checkBoxNegativePattern.Visibility = visible;
            this.checkBoxPositivePattern.Visibility = visible;
            this.checkBoxCurrencySymbol.Visibility = visible;
		}

		/// <summary>
		/// Enables each editor and then recomputes service.State from all nine check boxes. It does
		/// nothing while locked.
		/// </summary>
		private void CheckEnabledState()
		{
            if (locked) return;

            // An editor is enabled when its override box is checked or the service does not use
            // local settings. For example, with UseLocalSetting true and checkBoxGroupSize
            // unchecked, numericUpDownGroupSize is disabled. The test reads
            // service.UseLocalSetting, not the check box, so callers must update the service
            // first.
            this.numericUpDownDecimalDigits.IsEnabled = (this.checkBoxDecimalDigits.IsChecked == true) || (service.UseLocalSetting == false);
            this.comboBoxDecimalSeparator.IsEnabled = (this.checkBoxDecimalSeparator.IsChecked == true) || (service.UseLocalSetting == false);
            this.comboBoxGroupSeparator.IsEnabled = (this.checkBoxGroupSeparator.IsChecked == true) || (service.UseLocalSetting == false);
            this.numericUpDownGroupSize.IsEnabled = (this.checkBoxGroupSize.IsChecked == true) || (service.UseLocalSetting == false);
            this.comboBoxPositivePattern.IsEnabled = (this.checkBoxPositivePattern.IsChecked == true) || (service.UseLocalSetting == false);
            this.comboBoxNegativePattern.IsEnabled = (this.checkBoxNegativePattern.IsChecked == true) || (service.UseLocalSetting == false);
            this.comboBoxCurrencySymbol.IsEnabled = (this.checkBoxCurrencySymbol.IsChecked == true) || (service.UseLocalSetting == false);

		    // State is rebuilt from None rather than patched, so clearing a box removes its bit.
		    StiTextFormatState state = StiTextFormatState.None;
			if (this.checkBoxDecimalDigits.IsChecked == true) state |= StiTextFormatState.DecimalDigits;
			if (this.checkBoxDecimalSeparator.IsChecked == true) state |= StiTextFormatState.DecimalSeparator;
			if (this.checkBoxGroupSeparator.IsChecked == true) state |= StiTextFormatState.GroupSeparator;
			if (this.checkBoxGroupSize.IsChecked == true) state |= StiTextFormatState.GroupSize;
			if (this.checkBoxNegativePattern.IsChecked == true) state |= StiTextFormatState.NegativePattern;
			if (this.checkBoxPositivePattern.IsChecked == true) state |= StiTextFormatState.PositivePattern;
            if (this.checkBoxCurrencySymbol.IsChecked == true) state |= StiTextFormatState.CurrencySymbol;
            if (this.checkBoxUseAbbreviation.IsChecked == true) state |= StiTextFormatState.UseAbbreviation;
            if (this.checkBoxNegativeInRed.IsChecked == true) state |= StiTextFormatState.NegativeInRed;
			
			service.State = state;
		}		
		
		#endregion
		
		#region Events
		
		private void CheckBoxUseGroupSeparator_CheckedChanged(object sender, EventArgs e)
		{
            if (locked) return;

            // Only a strict true counts; indeterminate maps to false.
            service.UseGroupSeparator = this.checkBoxUseGroupSeparator.IsChecked == true;
            InvokeUpdateSample();
		}
		
		private void CheckBoxUseLocalSetting_CheckedChanged(object sender, EventArgs e)
		{
            if (locked) return;

            // All seven editors are first set from the local-setting box alone: enabled when it is
            // off, disabled when it is on.
            this.numericUpDownDecimalDigits.IsEnabled =
            this.comboBoxCurrencySymbol.IsEnabled =
            this.comboBoxDecimalSeparator.IsEnabled =
            this.comboBoxNegativePattern.IsEnabled =
            this.comboBoxPositivePattern.IsEnabled =
            this.comboBoxGroupSeparator.IsEnabled =
            this.numericUpDownGroupSize.IsEnabled = this.checkBoxUseLocalSetting.IsChecked != true;

		    CheckVisibleState();
				
			// Must precede CheckEnabledState, which decides enablement from
			// service.UseLocalSetting. That call then re-enables the editors whose override boxes
			// are checked and rewrites State.
			service.UseLocalSetting = this.checkBoxUseLocalSetting.IsChecked == true;
            InvokeUpdateSample();
			CheckEnabledState();
		}

		/// <summary>
		/// Shared by all nine flag check boxes. It has no locked test of its own, so it raises
		/// UpdateSample even while locked; CheckEnabledState still refuses to touch State then.
		/// </summary>
		private void CheckBoxState_CheckedChanged(object sender, EventArgs e)
		{
            CheckEnabledState();
            InvokeUpdateSample();
		}
		
		/// <summary>
		/// Both this handler and the ValueChanged one store the same value, so both typed text and
		/// value changes reach the service.
		/// </summary>
		private void NumericUpDownDecimalDigits_TextChanged(object sender, TextChangedEventArgs e)
		{
            if (locked) return;

            service.DecimalDigits = this.numericUpDownDecimalDigits.Value;
            InvokeUpdateSample();
		}

		private void NumericUpDownDecimalDigits_ValueChanged(object sender, RoutedEventArgs e)
		{
            if (locked) return;

            service.DecimalDigits = this.numericUpDownDecimalDigits.Value;
            InvokeUpdateSample();
		}
		
		private void ComboBoxDecimalSeparator_Loaded(object sender, RoutedEventArgs e)
		{
		    // Unsubscribing first makes the hookup run once, even if Loaded fires again when the
		    // control is reloaded.
		    comboBoxDecimalSeparator.Loaded -= ComboBoxDecimalSeparator_Loaded;

			TextBox comboEdit = this.comboBoxDecimalSeparator.Template.FindName("PART_EditableTextBox", this.comboBoxDecimalSeparator) as TextBox;
			// If the template has no part with this name, typed text is not tracked, and the
			// separator reaches the service only through ApplyChanges.
			if (comboEdit != null)
			{
				comboEdit.TextChanged += (_, _) =>
				{
                    if (locked) return;

                    service.DecimalSeparator = this.comboBoxDecimalSeparator.Text;
                    InvokeUpdateSample();
                };
            }
		}

		private void ComboBoxGroupSeparator_Loaded(object sender, RoutedEventArgs e)
		{
		    comboBoxGroupSeparator.Loaded -= ComboBoxGroupSeparator_Loaded;

			TextBox comboEdit = this.comboBoxGroupSeparator.Template.FindName("PART_EditableTextBox", this.comboBoxGroupSeparator) as TextBox;
			if (comboEdit != null)
			{
				comboEdit.TextChanged += (_, _) =>
				{
                    if (locked) return;

                    service.GroupSeparator = this.comboBoxGroupSeparator.Text;
                    InvokeUpdateSample();
                };
			}
		}

		private void NumericUpDownGroupSize_ValueChanged(object sender, RoutedEventArgs e)
		{
            if (locked) return;

            service.GroupSize = this.numericUpDownGroupSize.Value;
            InvokeUpdateSample();
		}

		/// <summary>
		/// Mirrors the ValueChanged handler so typed text also updates the group size.
		/// </summary>
		private void NumericUpDownGroupSize_TextChanged(object sender, TextChangedEventArgs e)
		{
            if (locked) return;

            service.GroupSize = this.numericUpDownGroupSize.Value;
            InvokeUpdateSample();
		}
		
		private void ComboBoxPositivePattern_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
		{
            if (locked) return;

            service.PositivePattern = this.comboBoxPositivePattern.SelectedIndex;
            InvokeUpdateSample();
		}

		private void ComboBoxPositivePattern_Loaded(object sender, RoutedEventArgs e)
		{
		    comboBoxPositivePattern.Loaded -= ComboBoxPositivePattern_Loaded;

			TextBox comboEdit = this.comboBoxPositivePattern.Template.FindName("PART_EditableTextBox", this.comboBoxPositivePattern) as TextBox;
			if (comboEdit != null)
			{
				// Typing stores the combo's SelectedIndex, not its text, because the service keeps
				// the pattern as an index.
				comboEdit.TextChanged += (_, _) =>
				{
                    if (locked) return;

                    service.PositivePattern = this.comboBoxPositivePattern.SelectedIndex;
                    InvokeUpdateSample();
                };
			}
		}

		private void ComboBoxNegativePattern_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
		{
            if (locked) return;

            service.NegativePattern = this.comboBoxNegativePattern.SelectedIndex;
            InvokeUpdateSample();
		}

		private void ComboBoxNegativePattern_Loaded(object sender, RoutedEventArgs e)
		{
		    comboBoxNegativePattern.Loaded -= ComboBoxNegativePattern_Loaded;

			TextBox comboEdit = this.comboBoxNegativePattern.Template.FindName("PART_EditableTextBox", this.comboBoxNegativePattern) as TextBox;
			if (comboEdit != null)
			{
				comboEdit.TextChanged += (_, _) =>
				{
                    if (locked) return;

                    service.NegativePattern = this.comboBoxNegativePattern.SelectedIndex;
                    InvokeUpdateSample();
                };
			}
		}

		private void ComboBoxCurrencySymbol_Loaded(object sender, RoutedEventArgs e)
		{
		    comboBoxCurrencySymbol.Loaded -= ComboBoxCurrencySymbol_Loaded;

			TextBox comboEdit = this.comboBoxCurrencySymbol.Template.FindName("PART_EditableTextBox", this.comboBoxCurrencySymbol) as TextBox;
			if (comboEdit != null)
			{
				// Unlike the pattern combos, the symbol is stored as free text, so any typed value
				// is accepted, including one not in the list.
				comboEdit.TextChanged += (_, _) =>
				{
                    if (locked) return;

                    service.Symbol = this.comboBoxCurrencySymbol.Text;
                    InvokeUpdateSample();
                };
			}
		}

		#endregion
	}
}
