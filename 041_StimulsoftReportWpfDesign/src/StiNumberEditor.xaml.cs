/*
 * Edits a StiNumberFormatService: separators, decimal digits, group size, negative pattern and the
 * State flags. The constructor copies the service into the controls while locked, then sets which
 * fields are visible and enabled. Most change handlers call InvokeUpdateSample, which copies the
 * control values back into the service and raises UpdateSample. State is handled apart from that
 * copy: CheckStateEnable rebuilds it from the checkboxes whenever local settings or a flag
 * checkbox changes.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign
{
	/// <summary>
	/// Interaction logic for StiNumberEditor.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiNumberEditor : UserControl, IStiFormatEditor
	{
		private StiNumberFormatService service;

		/// <summary>
		/// True while the constructor loads values; SaveSettings and CheckStateEnable do nothing
		/// then, so control events raised by loading don't write half-loaded values back.
		/// </summary>
		private bool locked = false;

		#region IStiFormatEditor.Properties
		public event EventHandler UpdateSample;
		#endregion

		public StiNumberEditor(StiNumberFormatService service)
		{
			this.InitializeComponent();

			if (DesignerProperties.GetIsInDesignMode(this))
				return;

			this.service = service;

			locked = true;
			// Each flag checkbox is ticked when its bit is set in State.
			checkDecimalDigits.IsChecked = (service.State & StiTextFormatState.DecimalDigits) > 0;
			checkDecimalSeparator.IsChecked = (service.State & StiTextFormatState.DecimalSeparator) > 0;
			checkGroupSeparator.IsChecked = (service.State & StiTextFormatState.GroupSeparator) > 0;
			checkGroupSize.IsChecked = (service.State & StiTextFormatState.GroupSize) > 0;
			checkNegativePattern.IsChecked = (service.State & StiTextFormatState.NegativePattern) > 0;
			checkBoxUseAbbreviation.IsChecked = (service.State & StiTextFormatState.UseAbbreviation) > 0;
			checkBoxNegativeInRed.IsChecked = (service.State & StiTextFormatState.NegativeInRed) > 0;
			cbUseGroupSeparator.IsChecked = service.UseGroupSeparator;
			cbUseLocalSetting.IsChecked = service.UseLocalSetting;
			cbDecimalSeparator.Text = service.DecimalSeparator;
			nsDecimalDigits.Value = service.DecimalDigits;
			cbGroupSeparator.Text = service.GroupSeparator;
			nsGroupSize.Value = service.GroupSize;
			// NegativePattern is used directly as the item index, and SaveSettings writes
			// SelectedIndex back the same way.
			cbNegativePattern.SelectedIndex = service.NegativePattern;

			Localize();

			// Unlocked before CheckStateEnable, which would otherwise skip its work and leave
			// fields enabled regardless of their checkboxes.
			locked = false;

			CheckStateVisible();
			CheckStateEnable();

			// The editable text box exists only once the combo's template is applied, so the hook
			// waits for Loaded; both separator combos share one handler.
			cbGroupSeparator.Loaded += cbGroupSeparator_Loaded;
			cbDecimalSeparator.Loaded += cbGroupSeparator_Loaded;
		}

		#region IStiFormatEditor.Methods
		public void InvokeUpdateSample()
		{
			SaveSettings();
			if (UpdateSample != null)
				UpdateSample(this, EventArgs.Empty);
		}

		public void SaveSettings()
		{
			// service is null only when the constructor returned early in design mode.
			if (!locked && this.service != null)
			{
				this.service.UseGroupSeparator = cbUseGroupSeparator.IsChecked.GetValueOrDefault();
				this.service.UseLocalSetting = cbUseLocalSetting.IsChecked.GetValueOrDefault();
				this.service.DecimalSeparator = this.cbDecimalSeparator.Text;
				this.service.DecimalDigits = nsDecimalDigits.Value;
				this.service.GroupSeparator = this.cbGroupSeparator.Text;
				this.service.GroupSize = nsGroupSize.Value;
				this.service.NegativePattern = this.cbNegativePattern.SelectedIndex;
			}
		}
		#endregion

		#region Methods.Checked
		/// <summary>
		/// The five per-field flag checkboxes appear only while local settings are on; the
		/// abbreviation and red-negative boxes always stay visible.
		/// </summary>
		private void CheckStateVisible()
		{
			var visible = cbUseLocalSetting.IsChecked.GetValueOrDefault() ?
				Visibility.Visible : Visibility.Collapsed;

			checkDecimalDigits.Visibility =
				checkDecimalSeparator.Visibility =
				checkGroupSeparator.Visibility =
				checkGroupSize.Visibility =
				checkNegativePattern.Visibility = visible;
		}

		/// <summary>
		/// With local settings on, each field is enabled by its checkbox and State is rebuilt from
		/// all checkboxes, abbreviation and red negatives included. With local settings off, only
		/// the abbreviation and red negatives flags of State are updated.
		/// </summary>
		private void CheckStateEnable()
		{
			if (!locked)
			{
				if (cbUseLocalSetting.IsChecked.GetValueOrDefault())
				{
					nsDecimalDigits.IsEnabled = checkDecimalDigits.IsChecked.GetValueOrDefault();
					cbDecimalSeparator.IsEnabled = checkDecimalSeparator.IsChecked.GetValueOrDefault();
					cbGroupSeparator.IsEnabled = checkGroupSeparator.IsChecked.GetValueOrDefault();
					nsGroupSize.IsEnabled = checkGroupSize.IsChecked.GetValueOrDefault();
					cbNegativePattern.IsEnabled = checkNegativePattern.IsChecked.GetValueOrDefault();

					// Example: with only decimal digits and negative-in-red checked, State becomes
					// DecimalDigits | NegativeInRed.
					var state = default(StiTextFormatState);
					if (checkDecimalDigits.IsChecked.GetValueOrDefault()) state |= StiTextFormatState.DecimalDigits;
					if (checkDecimalSeparator.IsChecked.GetValueOrDefault()) state |= StiTextFormatState.DecimalSeparator;
					if (checkGroupSeparator.IsChecked.GetValueOrDefault()) state |= StiTextFormatState.GroupSeparator;
					if (checkGroupSize.IsChecked.GetValueOrDefault()) state |= StiTextFormatState.GroupSize;
					if (checkNegativePattern.IsChecked.GetValueOrDefault()) state |= StiTextFormatState.NegativePattern;
					if (checkBoxUseAbbreviation.IsChecked.GetValueOrDefault()) state |= StiTextFormatState.UseAbbreviation;
					if (checkBoxNegativeInRed.IsChecked.GetValueOrDefault()) state |= StiTextFormatState.NegativeInRed;

					this.service.State = state;
				}
				else
				{
					// Clears just these two flags and re-adds them from their boxes, keeping every
					// other bit. Example: State DecimalDigits | NegativeInRed with only
					// abbreviation checked becomes DecimalDigits | UseAbbreviation.
					var state = this.service.State & ~(StiTextFormatState.UseAbbreviation | StiTextFormatState.NegativeInRed);
					if (checkBoxUseAbbreviation.IsChecked.GetValueOrDefault()) state |= StiTextFormatState.UseAbbreviation;
					if (checkBoxNegativeInRed.IsChecked.GetValueOrDefault()) state |= StiTextFormatState.NegativeInRed;

					this.service.State = state;
				}
			}
		}
		#endregion

		#region Methods
		private void Localize()
		{
			this.cbUseGroupSeparator.Content = StiLocalization.Get("FormFormatEditor", "UseGroupSeparator");
			this.cbUseLocalSetting.Content = StiLocalization.Get("FormFormatEditor", "UseLocalSetting");
			this.checkBoxUseAbbreviation.Content = StiLocalization.Get("FormFormatEditor", "UseAbbreviation");
			this.checkBoxNegativeInRed.Content = StiLocalization.Get("FormFormatEditor", "NegativeInRed");

			this.lbDecimalDigits.Text = StiLocalization.Get("FormFormatEditor", "DecimalDigits");
			this.lbDecimalSeparator.Text = StiLocalization.Get("FormFormatEditor", "DecimalSeparator");
			this.lbGroupSeparator.Text = StiLocalization.Get("FormFormatEditor", "GroupSeparator");
			this.lbGroupSize.Text = StiLocalization.Get("FormFormatEditor", "GroupSize");
			this.lbNegativePattern.Text = StiLocalization.Get("FormFormatEditor", "NegativePattern");
		}
		#endregion

		#region Handlers
		/// <summary>
		/// Only recomputes State and enablement; it neither saves the field values nor raises
		/// UpdateSample.
		/// </summary>
		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			CheckStateEnable();
		}

		private void cbGroupSeparator_Loaded(object sender, RoutedEventArgs e)
		{
			// Finds the combo's PART_EditableTextBox; if the template has none, typing doesn't
			// refresh the sample.
			var textBox = (sender as ComboBox).Template.FindName(
				"PART_EditableTextBox",
				sender as ComboBox) as TextBox;
			if (textBox != null)
			{
				// Each edit saves every field, not just this combo's text.
				textBox.TextChanged += (a, b) => InvokeUpdateSample();
			}
		}

		private void cbUseGroupSeparator_Checked(object sender, RoutedEventArgs e)
		{
			InvokeUpdateSample();
		}

		private void nsDecimalDigitsValueChanged(object sender, RoutedEventArgs e)
		{
			InvokeUpdateSample();
		}

		private void NsGroupSizeValueChanged(object sender, RoutedEventArgs e)
		{
			InvokeUpdateSample();
		}

		private void CbUseLocalSetting_Checked(object sender, RoutedEventArgs e)
		{
			// Enables the five fields when local settings are off and disables them when on;
			// CheckStateEnable runs next and re-enables each one whose checkbox is ticked, so this
			// order matters.
			this.cbDecimalSeparator.IsEnabled =
				this.nsDecimalDigits.IsEnabled =
				this.cbNegativePattern.IsEnabled =
				this.cbGroupSeparator.IsEnabled =
				this.nsGroupSize.IsEnabled = !cbUseLocalSetting.IsChecked.GetValueOrDefault();

			CheckStateVisible();
			CheckStateEnable();
			InvokeUpdateSample();
		}

		private void cbNegativePatternSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			InvokeUpdateSample();
		}

		private void CheckBoxUseAbbreviation_Checked(object sender, RoutedEventArgs e)
		{
			// State is updated first so the sample raised next already reflects the new flag.
			CheckStateEnable();
			InvokeUpdateSample();
		}

		private void CheckBoxNegativeInRed_Checked(object sender, RoutedEventArgs e)
		{
			CheckStateEnable();
			InvokeUpdateSample();
		}
		#endregion
    }
}
