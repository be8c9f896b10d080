/*
 * Shows a WPF editor panel where the user picks the words used to display and to read false and
 * true values, and writes them into a boolean format service. The constructor fills the two value
 * combo boxes with fixed English words, and Localize fills the two display boxes with localized
 * words. The constructor then loads the service's four current strings into the boxes under the
 * locked flag, so any save triggered during setup is skipped. After setup, every selection change
 * copies all four boxes into the service and then raises UpdateSample.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components.TextFormats;

namespace ObtaFen
{
	/// <summary>
	/// Interaction logic for StiBooleanEditor.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiBooleanEditor : UserControl, IStiFormatEditor
	{
		private StiBooleanFormatService service;

        #region Private
        /// <summary>
        /// Adds six localized words to each display box, in the same order as the English words the
        /// constructor adds to the value boxes.
        /// </summary>
        private void Localize()
		{
			this.groupBoxFalse.Header = StiLocalization.Get("FormFormatEditor", "nameFalse");
			// Strips every colon from the localized caption, so the label shows without one.
			this.labelFalseDisplay.Text = StiLocalization.Get("FormFormatEditor", "BooleanDisplay").Replace(":", "");
			this.labelFalseValue.Text = StiLocalization.Get("FormFormatEditor", "BooleanValue").Replace(":", "");

			this.groupBoxTrue.Header = StiLocalization.Get("FormFormatEditor", "nameTrue");
			this.labelTrueDisplay.Text = StiLocalization.Get("FormFormatEditor", "BooleanDisplay").Replace(":", "");
			this.labelTrueValue.Text = StiLocalization.Get("FormFormatEditor", "BooleanValue").Replace(":", "");

            this.comboBoxFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameFalse"));
            this.comboBoxFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameTrue"));
            this.comboBoxFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameNo"));
            this.comboBoxFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameYes"));
            this.comboBoxFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameOff"));
            this.comboBoxFalseDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameOn"));

            this.comboBoxTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameFalse"));
            this.comboBoxTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameTrue"));
            this.comboBoxTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameNo"));
            this.comboBoxTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameYes"));
            this.comboBoxTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameOff"));
            this.comboBoxTrueDisplay.Items.Add(StiLocalization.Get("FormFormatEditor", "nameOn"));
        }
        #endregion

		#region IStiFormatEditor Members
		/// <summary>
		/// Raised after each save, so a subscriber can redraw its sample from the service's updated
		/// values.
		/// </summary>
		public event EventHandler UpdateSample;

		public void InvokeUpdateSample()
		{
            // Saves first, so listeners read the current box contents; while locked the save is
            // skipped but the event still fires.
            SaveSettings();
			// With no subscribers nothing is raised.
			if (UpdateSample != null)
				UpdateSample(this, EventArgs.Empty);
		}

		public void SaveSettings()
		{
			// Skips writing while the constructor loads the boxes one at a time. Without this, a
			// save fired by the first Text assignment would copy the boxes not yet loaded over the
			// service's values.
			if (!this.locked)
			{
                // Uses the selected list item when there is one and otherwise the typed text, so
                // free entries are saved too.
                this.service.FalseDisplay = comboBoxFalseDisplay.SelectedValue != null
                    ? comboBoxFalseDisplay.SelectedValue as string
                    : comboBoxFalseDisplay.Text;

                this.service.TrueDisplay = comboBoxTrueDisplay.SelectedValue != null
                    ? comboBoxTrueDisplay.SelectedValue as string
                    : comboBoxTrueDisplay.Text;

                this.service.FalseValue = comboBoxFalseValue.SelectedValue != null
                    ? comboBoxFalseValue.SelectedValue as string
                    : comboBoxFalseValue.Text;

                this.service.TrueValue = comboBoxTrueValue.SelectedValue != null
                    ? comboBoxTrueValue.SelectedValue as string
                    : comboBoxTrueValue.Text;
            }
		}
        #endregion

		#region Events
		private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			InvokeUpdateSample();
		}
		#endregion
		/// <summary>
		/// True only while the constructor fills and loads the boxes; it blocks SaveSettings.
		/// </summary>
		private bool locked = false;

		public StiBooleanEditor(StiBooleanFormatService service)
		{
			InitializeComponent();

			// In the designer the method returns early, so the service stays null and nothing is
			// localized or loaded.
			if (DesignerProperties.GetIsInDesignMode(this))
				return;

			this.service = service;
			Localize();

			this.locked = true;

			// The value boxes get fixed English words, unlike the localized display lists.
			this.comboBoxFalseValue.Items.Add("False");
			this.comboBoxFalseValue.Items.Add("True");
			this.comboBoxFalseValue.Items.Add("No");
			this.comboBoxFalseValue.Items.Add("Yes");
			this.comboBoxFalseValue.Items.Add("Off");
			this.comboBoxFalseValue.Items.Add("On");

			this.comboBoxTrueValue.Items.Add("False");
			this.comboBoxTrueValue.Items.Add("True");
			this.comboBoxTrueValue.Items.Add("No");
			this.comboBoxTrueValue.Items.Add("Yes");
			this.comboBoxTrueValue.Items.Add("Off");
			this.comboBoxTrueValue.Items.Add("On");

			// Loads the service's current strings as the boxes' text while still locked.
			this.comboBoxFalseDisplay.Text = service.FalseDisplay;
            this.comboBoxTrueDisplay.Text = service.TrueDisplay;
            this.comboBoxFalseValue.Text = service.FalseValue;
            this.comboBoxTrueValue.Text = service.TrueValue;

			// From here on, changes write back to the service.
			this.locked = false;
		}
	}
}
