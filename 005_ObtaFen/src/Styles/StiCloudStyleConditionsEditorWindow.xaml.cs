/*
 * Edits a collection of style conditions as a stack of zone controls in panelConditions. The
 * constructor turns each condition into a zone, and the user then adds, checks, reorders and
 * removes zones. OK writes the zones back into the caller's own collection instance, while Cancel
 * and Escape close without touching it. Zones call back through RemoveFilter and RefreshChecked,
 * and GetSelectedIndex and RefreshButtonStates use the single checked zone to decide which move
 * buttons work. Operations are shown as localized strings and parsed back from the combo box text
 * on save.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Images;
using System.ComponentModel;

namespace ObtaFen.Styles
{
	public sealed partial class StiCloudStyleConditionsEditorWindow : StiWindow
	{
		#region Fields
		/// <summary>
		/// Used only when OK is pressed, to mark the designer's report as modified.
		/// </summary>
		private StiDesignerControl designerControl;

		/// <summary>
		/// The caller's collection; it is read once to build the rows and overwritten only by
		/// buttonOKClick.
		/// </summary>
		private StiStyleConditionsCollection conditions;
		#endregion

		#region Methods
		public StiCloudStyleConditionsEditorWindow(StiDesignerControl designerControl, StiStyleConditionsCollection conditions)
		{
			InitializeComponent();

			// In the XAML designer, setup stops here, so both fields stay null and no rows are
			// built.
			if (DesignerProperties.GetIsInDesignMode(this))
				return;

            HelpUrl = "user-manual/report_internals_appearance_style_designer_conditions.htm";
            this.designerControl = designerControl;
			this.conditions = conditions;

            // RefreshButtonStates runs last because it needs the rows that BuildConditions adds;
            // with no checked zone, both move buttons start disabled.
            Localize();
			DoScale();
			BuildConditions(conditions);
			RefreshButtonStates();
		}

        public void Localize()
        {
            // Every ampersand is removed from the localized text; the add-condition caption below
            // also loses its colons.
            Title = StiLocalization.Get("FormConditions", "title").Replace("&", string.Empty);
			buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
			buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
			buttonAddCondition.Content = StiLocalization.Get("FormConditions", "AddCondition").Replace("&", string.Empty).Replace(":", "");
        }

		private void DoScale()
		{
			buttonMoveUp.Content = StiDesignerWpfImages.Actions.MoveUp().ToDesignerImage();
			buttonMoveDown.Content = StiDesignerWpfImages.Actions.MoveDown().ToDesignerImage();
		}

        /// <summary>
        /// A control not found in the panel removes nothing, but the button states are still
        /// refreshed.
        /// </summary>
        internal void RemoveFilter(Control control)
        {
			int index = panelConditions.Children.IndexOf(control);
			if (index != -1)
				panelConditions.Children.RemoveAt(index);
			RefreshButtonStates();
        }

        internal void RefreshChecked(Control control)
        {
			// Only a zone triggers unchecking the others, which keeps at most one checked zone for
			// GetSelectedIndex.
			if (control is StiCloudStyleConditionZoneControl)
			{
				// The foreach casts every child to the zone type, so each panel child must be a
				// zone or the cast throws.
				foreach (StiCloudStyleConditionZoneControl zone in this.panelConditions.Children)
				{
					if (zone != control)
						zone.IsChecked = false;
				}
			}

			RefreshButtonStates();
        }

		/// <summary>
		/// Returns the position of the first checked zone, or -1 if none is checked; with rows A,
		/// B, C and B checked, it returns 1.
		/// </summary>
		internal int GetSelectedIndex()
		{
			int index = 0;

			foreach (StiCloudStyleConditionZoneControl zone in this.panelConditions.Children)
			{
				if (zone.IsChecked)
					return index;

				index++;
			}

			return -1;
		}

		/// <summary>
		/// Clears the passed collection and refills that same instance, so the caller sees the
		/// result without it being returned. The loop runs from the first row to the last, so the
		/// stored order is the displayed order. For example, rows A, B, C are saved as A, B, C.
		/// </summary>
		public void FillConditions(StiStyleConditionsCollection conditions)
		{
			conditions.Clear();

			for (int index = 0; index < panelConditions.Children.Count; index++)
			{
				// Non-zone children are skipped here, unlike the casting loops elsewhere.
				if (panelConditions.Children[index] is StiCloudStyleConditionZoneControl)
				{
					var conditionsZone = panelConditions.Children[index] as StiCloudStyleConditionZoneControl;
					// Starts with no flags, and each ticked box ORs in its flag; ticking Placement
					// and Name gives Placement | ComponentName.
					StiStyleConditionType type = 0;

					if (conditionsZone.checkBoxComponentType.IsChecked == true) type |= StiStyleConditionType.ComponentType;
					if (conditionsZone.checkBoxPlacement.IsChecked == true) type |= StiStyleConditionType.Placement;
					if (conditionsZone.checkBoxPlacementNestedLevel.IsChecked == true) type |= StiStyleConditionType.PlacementNestedLevel;
					if (conditionsZone.checkBoxLocation.IsChecked == true) type |= StiStyleConditionType.Location;
					if (conditionsZone.checkBoxName.IsChecked == true) type |= StiStyleConditionType.ComponentName;

                    // Each operation is parsed back from its combo box text, so the text must
                    // still match the current localization. The constructor's argument order
                    // (placement, nested level, component type, location, name) differs from the
                    // checkbox order above.
                    var condition = new StiStyleCondition(
                        type, 
						ConvertStringToCondition(conditionsZone.comboBoxOperationPlacement.Text),
						ConvertStringToCondition(conditionsZone.comboBoxOperationPlacementNestedLevel.Text),
						ConvertStringToCondition(conditionsZone.comboBoxOperationComponentType.Text),
						ConvertStringToCondition(conditionsZone.comboBoxOperationLocation.Text), 
						ConvertStringToCondition(conditionsZone.comboBoxOperationName.Text),
						conditionsZone.Placement,
						conditionsZone.PlacementNestedLevel,
						conditionsZone.ComponentType,
						conditionsZone.Location,
						conditionsZone.textBoxName.Text);

					conditions.Add(condition);
				}
			}
		}

		/// <summary>
		/// Appends to the panel without clearing it, so calling it twice shows every condition
		/// twice.
		/// </summary>
		public void BuildConditions(StiStyleConditionsCollection conditions)
		{
			foreach (StiStyleCondition condition in conditions)
			{
				var zone = AddLevelCondition(
					condition.Type, 
					condition.OperationPlacement,
					condition.OperationPlacementNestedLevel,
					condition.OperationComponentType, 
					condition.OperationLocation, 
					condition.OperationComponentName, 
					condition.Placement, 
					condition.PlacementNestedLevel,
					condition.ComponentType,
					condition.Location,
					condition.ComponentName);

				panelConditions.Children.Add(zone);
			}
		}

		private void RefreshButtonStates()
		{
			var index = GetSelectedIndex();

			// For example, with three rows and index 0 checked, Up is disabled and Down is
			// enabled; with index 2 checked, only Up is enabled.
			if (index == -1 || panelConditions.Children.Count == 0)
			{
				buttonMoveUp.IsEnabled = false;
				buttonMoveDown.IsEnabled = false;
			}
			else
			{
				buttonMoveUp.IsEnabled = index > 0;
				buttonMoveDown.IsEnabled = index < panelConditions.Children.Count - 1;
			}
		}

		private string ConvertConditionToString(StiStyleConditionOperation operation)
		{
			switch (operation)
			{
				case StiStyleConditionOperation.EqualTo:
					return StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo");

				case StiStyleConditionOperation.NotEqualTo:
					return StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo");

                case StiStyleConditionOperation.GreaterThan:
					return StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan");

				case StiStyleConditionOperation.GreaterThanOrEqualTo:
					return StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo");

				case StiStyleConditionOperation.LessThan:
					return StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan");

				case StiStyleConditionOperation.LessThanOrEqualTo:
					return StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo");

				case StiStyleConditionOperation.Containing:
					return StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining");

				case StiStyleConditionOperation.NotContaining:
					return StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining");

				case StiStyleConditionOperation.BeginningWith:
					return StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith");

				case StiStyleConditionOperation.EndingWith:
					return StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith");

			}
			// An operation with no case here yields an empty string, so its combo box gets blank
			// text.
			return string.Empty;
		}

		private StiStyleConditionOperation ConvertStringToCondition(string operation)
		{
			// Each branch calls StiLocalization.Get again and compares the text with the string
			// returned for that operation.
			if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"))
				return StiStyleConditionOperation.EqualTo;

			else if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"))
				return StiStyleConditionOperation.NotEqualTo;

			else if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"))
				return StiStyleConditionOperation.GreaterThan;

			else if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"))
				return StiStyleConditionOperation.GreaterThanOrEqualTo;

			else if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"))
				return StiStyleConditionOperation.LessThan;

			else if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"))
				return StiStyleConditionOperation.LessThanOrEqualTo;

			else if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"))
				return StiStyleConditionOperation.Containing;

			else if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"))
				return StiStyleConditionOperation.NotContaining;

			else if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"))
				return StiStyleConditionOperation.BeginningWith;

			else if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"))
				return StiStyleConditionOperation.EndingWith;

			// Text that matches no localized name, an empty box included, gives EndingWith.
			return StiStyleConditionOperation.EndingWith;
		}

		/// <summary>
		/// Builds and fills a zone but does not add it to the panel; each caller adds it.
		/// </summary>
		private StiCloudStyleConditionZoneControl AddLevelCondition(
			StiStyleConditionType type,
			StiStyleConditionOperation operationPlacement,
			StiStyleConditionOperation operationPlacementNestedLevel,
			StiStyleConditionOperation operationComponentType,
			StiStyleConditionOperation operationLocation, 
			StiStyleConditionOperation operationName, 
			StiStyleComponentPlacement placement,
			int placementNestedLevel,
			StiStyleComponentType componentType,
			StiStyleLocation location,
			string componentName)
		{
			// Placement, nesting level, component type and location go to the zone's constructor,
			// and the zone also gets a reference to this window.
			var zone = new StiCloudStyleConditionZoneControl(placement, placementNestedLevel, componentType, location, this);
            // Each checkbox is ticked when its flag bit is set in type.
            zone.checkBoxPlacement.IsChecked = ((type & StiStyleConditionType.Placement) > 0);
            zone.checkBoxPlacementNestedLevel.IsChecked = ((type & StiStyleConditionType.PlacementNestedLevel) > 0);
            zone.checkBoxComponentType.IsChecked = ((type & StiStyleConditionType.ComponentType) > 0);
            zone.checkBoxLocation.IsChecked = ((type & StiStyleConditionType.Location) > 0);
            zone.checkBoxName.IsChecked = ((type & StiStyleConditionType.ComponentName) > 0);

			// Placement, component type and location each offer only equal and not-equal.
			zone.comboBoxOperationPlacement.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
			zone.comboBoxOperationPlacement.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
			zone.comboBoxOperationPlacement.Text = this.ConvertConditionToString(operationPlacement);

            // Nesting level also offers the four ordered comparisons.
            zone.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zone.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
			zone.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
			zone.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
			zone.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
			zone.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            zone.comboBoxOperationPlacementNestedLevel.Text = this.ConvertConditionToString(operationPlacementNestedLevel);

			zone.comboBoxOperationComponentType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
			zone.comboBoxOperationComponentType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
			zone.comboBoxOperationComponentType.Text = this.ConvertConditionToString(operationComponentType);

			zone.comboBoxOperationLocation.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
			zone.comboBoxOperationLocation.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
			zone.comboBoxOperationLocation.Text = this.ConvertConditionToString(operationLocation);

			// The name offers equality plus the four text matches.
			zone.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
			zone.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
			zone.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
			zone.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
			zone.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
			zone.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
			zone.comboBoxOperationName.Text = this.ConvertConditionToString(operationName);

			zone.textBoxName.Text = componentName;

			return zone;
		}
		#endregion

		#region Handlers
		/// <summary>
		/// Escape closes without saving, and Handled stops the key from routing further.
		/// </summary>
		private void ThisKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}

		private void buttonAddConditionClick(object sender, RoutedEventArgs e)
		{
			// A new row checks only Placement, uses EqualTo for every operation, and has nesting
			// level 1, the Text component, no placement or location and an empty name. It goes at
			// the end of the panel.
			var zone = this.AddLevelCondition(StiStyleConditionType.Placement, StiStyleConditionOperation.EqualTo,
				StiStyleConditionOperation.EqualTo, StiStyleConditionOperation.EqualTo,
				StiStyleConditionOperation.EqualTo, StiStyleConditionOperation.EqualTo, StiStyleComponentPlacement.None, 1, StiStyleComponentType.Text, StiStyleLocation.None, string.Empty);

			this.panelConditions.Children.Add(zone);
			this.RefreshButtonStates();
		}

		private void buttonMoveUpClick(object sender, RoutedEventArgs e)
		{
			// The zone is removed and reinserted one slot earlier, so index 2 moves to 1. It stays
			// checked, so the refresh follows its new position.
			int index = GetSelectedIndex();
			if (index > 0)
			{
				Control control = this.panelConditions.Children[index] as Control;
				this.panelConditions.Children.RemoveAt(index);
				index--;
				this.panelConditions.Children.Insert(index, control);
				this.RefreshButtonStates();
			}
		}

		private void buttonMoveDownClick(object sender, RoutedEventArgs e)
		{
			int index = GetSelectedIndex();
			// Index must be at least 0 and not the last row; for instance index 1 of 3 moves to 2.
			if (index >= 0 && index < this.panelConditions.Children.Count - 1 && this.panelConditions.Children.Count > 1)
			{
				Control control = this.panelConditions.Children[index] as Control;
				this.panelConditions.Children.RemoveAt(index);
				index++;
				this.panelConditions.Children.Insert(index, control);
				this.RefreshButtonStates();
			}
		}

		/// <summary>
		/// Edits live only in the zones, so closing here leaves the collection as it was.
		/// </summary>
		private void buttonCancelClick(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void buttonOKClick(object sender, RoutedEventArgs e)
		{
			// Disabled first so that a second click cannot run FillConditions again while the
			// dialog is closing.
			this.buttonOK.IsEnabled = false;

			this.FillConditions(this.conditions);
			// With no report loaded, the collection is still saved but nothing is marked modified.
			if (this.designerControl.Report != null)
			{
				this.designerControl.Report.IsModified = true;
			}

			// In WPF, setting DialogResult closes a window that was opened with ShowDialog and
			// returns true to the caller.
			this.DialogResult = true;
		}
		#endregion
	}
}
