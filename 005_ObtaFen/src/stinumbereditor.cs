/*
 * Edits a number format service through check boxes, separator combo boxes, up-down counters and a
 * negative-pattern combo box. The constructor copies the service's State flags into per-field
 * check boxes and its values into the inputs while locked is true. Because of that, the handlers
 * those assignments raise neither write values back nor rebuild State. Every input handler ends in
 * InvokeUpdateSample, which copies all control values into the service before raising
 * UpdateSample. With "use local setting" checked, the per-field check boxes appear and each one
 * enables its own input. Otherwise the inputs are enabled and those boxes are hidden.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;

namespace ObtaFen
{
	/// <summary>
	/// Interaction logic for StiNumberEditor.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiNumberEditor : UserControl, IStiFormatEditor
	{
		public event EventHandler UpdateSample;

		public void InvokeUpdateSample()
		{
			SaveSettings();
			UpdateSample?.Invoke(this, EventArgs.Empty);
		}

        public void SaveSettings()
        {
            // service stays null when the constructor returned early in design mode. locked blocks
            // writes while the constructor is loading values into the controls.
            if (!locked && service != null)
			{
				// Comparing with true maps an unchecked or indeterminate (null) box to false.
				service.UseGroupSeparator = this.checkBoxUseGroupSeparator.IsChecked == true;
				service.UseLocalSetting = this.checkBoxUseLocalSetting.IsChecked == true;
				service.DecimalSeparator = this.comboBoxDecimalSeparator.Text;
				service.DecimalDigits = this.intUpDownDecimalDigits.Value;
				service.GroupSeparator = this.comboBoxGroupSeparator.Text;
				service.GroupSize = this.intUpDownGroupSize.Value;
				// SelectedIndex is -1 when nothing is selected, and that value is stored as it is.
				service.NegativePattern = this.comboBoxNegativePattern.SelectedIndex;
			}
		}

		private StiNumberFormatService service;
        private bool locked;

		public StiNumberEditor(StiNumberFormatService service)
		{
			this.InitializeComponent();
			if (DesignerProperties.GetIsInDesignMode(this)) return;
			this.service = service;
            locked = true;

			//Init settings
			this.checkDecimalDigits.IsChecked = (service.State & StiTextFormatState.DecimalDigits) > 0;
			this.checkDecimalSeparator.IsChecked = (service.State & StiTextFormatState.DecimalSeparator) > 0;
			this.checkGroupSeparator.IsChecked = (service.State & StiTextFormatState.GroupSeparator) > 0;
			this.checkGroupSize.IsChecked = (service.State & StiTextFormatState.GroupSize) > 0;
			this.checkNegativePattern.IsChecked = (service.State & StiTextFormatState.NegativePattern) > 0;
			this.checkBoxUseAbbreviation.IsChecked = (service.State & StiTextFormatState.UseAbbreviation) > 0;
			this.checkBoxNegativeInRed.IsChecked = (service.State & StiTextFormatState.NegativeInRed) > 0;

			//Init values
			this.checkBoxUseGroupSeparator.IsChecked = service.UseGroupSeparator;
			this.checkBoxUseLocalSetting.IsChecked = service.UseLocalSetting;
			this.comboBoxDecimalSeparator.Text = service.DecimalSeparator;
			this.intUpDownDecimalDigits.Value = service.DecimalDigits;
			this.comboBoxGroupSeparator.Text = service.GroupSeparator;
			this.intUpDownGroupSize.Value = service.GroupSize;
			this.comboBoxNegativePattern.SelectedIndex = service.NegativePattern;

			Localize();
			// Visibility depends on checkBoxUseLocalSetting, so this must run after that box gets
			// its value above.
			CheckStateVisible();
            locked = false;

            // The hookup waits for Loaded because the combo box's editable text box exists only
            // after its template is applied.
            comboBoxGroupSeparator.Loaded += ComboBoxGroupSeparator_Loaded;
            comboBoxDecimalSeparator.Loaded += ComboBoxGroupSeparator_Loaded;
        }

		#region Methods.Localize
		private void Localize()
		{
			this.checkBoxUseGroupSeparator.Content = StiLocalization.Get("FormFormatEditor", "UseGroupSeparator");
			this.checkBoxUseLocalSetting.Content = StiLocalization.Get("FormFormatEditor", "UseLocalSetting");
			this.checkBoxUseAbbreviation.Content = StiLocalization.Get("FormFormatEditor", "UseAbbreviation");
			this.checkBoxNegativeInRed.Content = StiLocalization.Get("FormFormatEditor", "NegativeInRed");
			this.labelDecimalDigits.Text = StiLocalization.Get("FormFormatEditor", "DecimalDigits").Replace(":", "");
			this.labelDecimalSeparator.Text = StiLocalization.Get("FormFormatEditor", "DecimalSeparator").Replace(":", "");
			this.labelGroupSeparator.Text = StiLocalization.Get("FormFormatEditor", "GroupSeparator").Replace(":", "");
			this.labelGroupSize.Text = StiLocalization.Get("FormFormatEditor", "GroupSize").Replace(":", "");
			this.labelNegativePattern.Text = StiLocalization.Get("FormFormatEditor", "NegativePattern").Replace(":", "");
		}
        #endregion

        #region Methods.State
        private void CheckStateVisible()
        {
			// Hidden rather than Collapsed, so the boxes keep their layout space when not shown.
			this.checkDecimalDigits.Visibility =
			this.checkDecimalSeparator.Visibility =
			this.checkGroupSeparator.Visibility =
			this.checkGroupSize.Visibility =
			this.checkNegativePattern.Visibility = this.checkBoxUseLocalSetting.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
        }

		/// <summary>
		/// Enables inputs per check box only in local-setting mode. Then, unless locked, it
		/// rebuilds State from scratch from all seven check boxes, so clearing a box drops its
		/// flag. For example, with only checkGroupSize and checkBoxNegativeInRed ticked, State
		/// becomes GroupSize | NegativeInRed.
		/// </summary>
		private void CheckStateEnable()
		{
			if (this.checkBoxUseLocalSetting.IsChecked == true)
			{
				this.intUpDownDecimalDigits.IsEnabled = this.checkDecimalDigits.IsChecked == true;
				this.comboBoxDecimalSeparator.IsEnabled = this.checkDecimalSeparator.IsChecked == true;
				this.comboBoxGroupSeparator.IsEnabled = this.checkGroupSeparator.IsChecked == true;
				this.intUpDownGroupSize.IsEnabled = this.checkGroupSize.IsChecked == true;
				this.comboBoxNegativePattern.IsEnabled = this.checkNegativePattern.IsChecked == true;
			}

            // Stops the constructor's initial check-box assignments from overwriting the service's
            // State.
            if (locked) return;

            StiTextFormatState state = 0;
            if (this.checkDecimalDigits.IsChecked == true)
            {
                state |= StiTextFormatState.DecimalDigits;
            }
            if (this.checkDecimalSeparator.IsChecked == true)
            {
                state |= StiTextFormatState.DecimalSeparator;
            }
            if (this.checkGroupSeparator.IsChecked == true)
            {
                state |= StiTextFormatState.GroupSeparator;
            }
            if (this.checkGroupSize.IsChecked == true)
            {
                state |= StiTextFormatState.GroupSize;
            }
            if (this.checkNegativePattern.IsChecked == true)
            {
                state |= StiTextFormatState.NegativePattern;
            }
            if (this.checkBoxUseAbbreviation.IsChecked == true)
            {
                state |= StiTextFormatState.UseAbbreviation;
            }
            if (this.checkBoxNegativeInRed.IsChecked == true)
            {
                state |= StiTextFormatState.NegativeInRed;
            }
			service.State = state;
		}
		#endregion

		#region Handlers
		private void ComboBoxGroupSeparator_Loaded(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            // If the template has no part by this name, FindName yields null and no handler is
            // attached. Otherwise each edit in the text area triggers a sample update.
            var textBox = comboBox.Template.FindName("PART_EditableTextBox", comboBox) as TextBox;
            if (textBox != null)
            {
                textBox.TextChanged += (a, b) => InvokeUpdateSample();
            }
        }

        private void CheckBoxUseGroupSeparator_Checked(object sender, RoutedEventArgs e)
        {
            InvokeUpdateSample();
        }

        private void IntUpDownDecimalDigits_ValueChanged(object sender, RoutedEventArgs e)
        {
			InvokeUpdateSample();
        }

        private void IntUpDownGroupSize_ValueChanged(object sender, RoutedEventArgs e)
        {
            InvokeUpdateSample();
        }

        private void CheckBoxUseLocalSetting_Checked(object sender, RoutedEventArgs e)
		{
            // Local-setting mode disables every input here. The later CheckStateEnable call then
            // re-enables those whose per-field box is ticked.
            this.intUpDownDecimalDigits.IsEnabled =
            this.comboBoxDecimalSeparator.IsEnabled =
			this.comboBoxNegativePattern.IsEnabled =
			this.comboBoxGroupSeparator.IsEnabled =
			this.intUpDownGroupSize.IsEnabled = this.checkBoxUseLocalSetting.IsChecked != true;
            CheckStateVisible();
            InvokeUpdateSample();
            // In the other mode all inputs stay enabled whatever the per-field boxes say, and
            // State is not rebuilt here.
            if (this.checkBoxUseLocalSetting.IsChecked == true)
            {
                CheckStateEnable();
            }
		}

		private void ComboBoxNegativePattern_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
            InvokeUpdateSample();
		}

        private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
		{
			// State is rebuilt before the sample update is raised, so listeners see the new flags.
			CheckStateEnable();
			InvokeUpdateSample();
        }

        private void CheckBoxUseAbbreviation_Checked(object sender, RoutedEventArgs e)
        {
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
