/*
 * Switches a report between the compilation and interpretation calculation modes with a two-item
 * combo box. Only objs[0] is read and written, cast to StiReport. The constructor selects index 0
 * for Compilation and 1 otherwise. ComboBox_SelectionChanged gates the switch to compilation on
 * StiOptions.Designer.CompilationAccess, asking through a confirmation window when that is
 * required. ApplyNewValue then writes the mode, unchecks the builder's code page and refreshes the
 * report.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid.UI
{
	/// <summary>
	/// Interaction logic for StiCalculationModePropertyControl.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiCalculationModePropertyControl : UserControl
	{
		#region Properties
		private StiPropertyState propertyState;
		private StiPropertyDetails property;
		private object[] objs;
        /// <summary>
        /// Set while the handler changes SelectedIndex itself, because that change raises
        /// SelectionChanged again and would otherwise re-enter the handler.
        /// </summary>
        private bool lockChanged = false;
		#endregion

		public StiCalculationModePropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
		{            
			this.InitializeComponent();

			this.propertyState = propertyState;
			this.property = property;
			this.objs = objs;

			// The order is significant: index 0 means Compilation and index 1 means
			// Interpretation, both here and in the handler.
			this.comboBox.ItemsSource = new string[] { 
				StiLocalization.Get("PropertyEnum", "StiCalculationModeCompilation"),
				StiLocalization.Get("PropertyEnum", "StiCalculationModeInterpretation")
			};

            var report = (StiReport)objs[0];
			this.comboBox.SelectedIndex = report.CalculationMode == StiCalculationMode.Compilation ? 0 : 1;
			// Subscribed only after the initial SelectedIndex is set, so loading the current mode
			// is not applied back to the report.
			this.comboBox.SelectionChanged += new SelectionChangedEventHandler(ComboBox_SelectionChanged);

			PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
		}        

		private void ApplyNewValue(StiCalculationMode newValue)
		{	    
            var report = (StiReport)objs[0];	        
            report.SetCalculationMode(newValue);

			// Whatever the new mode, the code tab is unchecked (the V2 ribbon holds no code item; the
			// code tab is the builder's page button).

			this.propertyState.Shell.designerControl.Builder.codePage.IsChecked = false;
			// Passes the value just set, so the builder always updates to the unchecked code-page
			// state.
			this.propertyState.Shell.designerControl.Builder.UpdateCodePageState(
				this.propertyState.Shell.designerControl.Builder.codePage.IsChecked == true);			

			this.propertyState.Shell.UpdateReport(this.propertyState, false);
		}

        private void ComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (lockChanged) return;

            if (this.comboBox.SelectedIndex == 0)
            {
                // Enable applies compilation at once, and Ask shows the confirmation window; any
                // other access value leaves the report's mode unchanged.
                if (StiOptions.Designer.CompilationAccess == StiCompilationAccess.Enable) ApplyNewValue(StiCalculationMode.Compilation);
                if (StiOptions.Designer.CompilationAccess == StiCompilationAccess.Ask)
                {
                    var window = new StiCompilationModeEnablingWindow();
                    window.Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow();
                    // The lock must be set before the SelectedIndex assignments below, which raise
                    // SelectionChanged again.
                    lockChanged = true;
                    if (window.ShowDialog() == true)
                    {
                        this.comboBox.SelectedIndex = 0;
                        ApplyNewValue(StiCalculationMode.Compilation);
                    }
                    else
                    {
                        // A refused or cancelled confirmation moves the combo back to
                        // Interpretation and applies that mode to the report.
                        this.comboBox.SelectedIndex = 1;
                        ApplyNewValue(StiCalculationMode.Interpretation);
                    }
                    lockChanged = false;
                }
            }
            else ApplyNewValue(StiCalculationMode.Interpretation);
        }
	}
}
