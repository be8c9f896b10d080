/*
 * Edits the condition list of a report style in a Windows Forms dialog. The constructor takes the
 * style, keeps its Conditions collection and calls BuildConditions, which turns each condition
 * into a StiStyleConditionZoneControl inside zcConditions. The user then edits checkboxes,
 * operation combo boxes and values, and may add more zones. On OK, FillConditions clears the
 * collection and rebuilds it from the zones; Cancel or Escape closes the form without calling it.
 * Operations are held as localized display strings, so turning text back into enums means
 * comparing against StiLocalization.Get results, with a fixed fallback when nothing matches.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Requires a non-null style, because the constructor reads style.Conditions directly.
	/// </summary>
	public class StiStyleConditionsEditorForm : StiForm
	{
		#region Methods
		/// <summary>
		/// Replaces the English placeholder texts set in InitializeComponent with localized ones,
		/// so it must run after InitializeComponent has created the controls.
		/// </summary>
		private void Localize()
		{
			Text = StiLocalization.Get("FormConditions", "title");
			btOk.Text = StiLocalization.Get("Buttons", "Ok");
			btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
			tbAddCondition.Text = StiLocalization.Get("FormConditions", "AddCondition");
		}

		/// <summary>
		/// Fills StiStyle condition collection from the controls on form
		/// </summary>
		public void FillConditions(StiStyleConditionsCollection conditions)
		{
			// Clearing first makes the collection match the zones exactly; with zero zones it ends
			// up empty.
			conditions.Clear();

			// Walks from the highest child index down, the reverse of how BuildConditions inserts.
			// With conditions A, B, C, BuildConditions leaves C at index 0, B at 1 and A at 2, so
			// reading 2, 1, 0 gives A, B, C again. A zone added with the button sits at index 0
			// and is therefore stored last.
			for (int index = zcConditions.Controls.Count - 1; index >= 0; index--)
			{
				// Children that are not condition zones are skipped.
				if (zcConditions.Controls[index] is StiStyleConditionZoneControl zone)
				{
					// Each checked box adds one flag. If no box is checked, the condition is
					// stored with no type flag.
					var type = (StiStyleConditionType)0;
					
					if (zone.checkBoxComponentType.Checked)
						type |= StiStyleConditionType.ComponentType;

					if (zone.checkBoxPlacement.Checked)
						type |= StiStyleConditionType.Placement;

					if (zone.checkBoxPlacementNestedLevel.Checked)
						type |= StiStyleConditionType.PlacementNestedLevel;

					if (zone.checkBoxLocation.Checked)
						type |= StiStyleConditionType.Location;

					if (zone.checkBoxName.Checked)
						type |= StiStyleConditionType.ComponentName;

					// Operation texts are parsed back from the localized combo strings. Placement,
					// nested level, component type and location come from the zone's own
					// properties, and the name comes straight from its text box. All five values
					// are stored even when their box is unchecked, so they are still there when
					// the dialog is reopened.
					var condition = new StiStyleCondition(type,
						ConvertStringToCondition(zone.comboBoxOperationPlacement.Text),
						ConvertStringToCondition(zone.comboBoxOperationPlacementNestedLevel.Text),
						ConvertStringToCondition(zone.comboBoxOperationComponentType.Text),
						ConvertStringToCondition(zone.comboBoxOperationLocation.Text),
						ConvertStringToCondition(zone.comboBoxOperationName.Text),
						zone.Placement,
						zone.PlacementNestedLevel,
						zone.ComponentType,
						zone.Location,
						zone.textBoxName.Text);

					conditions.Add(condition);
				}
			}
		}


		/// <summary>
		/// Convert StiStyle condition collection to the controls on form
		/// </summary>
		public void BuildConditions(StiStyleConditionsCollection conditions)
		{
			// Each condition gets a new zone, so calling this twice without clearing zcConditions
			// would show every condition twice.
			foreach (StiStyleCondition condition in conditions)
			{
				StiStyleConditionZoneControl zone = AddLevelCondition(condition.Type, 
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

				this.zcConditions.Controls.Add(zone);
				// Moving each new zone to child index 0 reverses the collection order among the
				// children; FillConditions undoes this by reading backwards.
				this.zcConditions.Controls.SetChildIndex(zone, 0);
			}
		}

		/// <summary>
		/// Maps a placement to its localized band or component caption. Any placement without a
		/// case, such as None, gives an empty string.
		/// </summary>
		private string ConvertPlacementToString(StiStyleComponentPlacement placement)
		{
			switch (placement)
			{
				case StiStyleComponentPlacement.ReportTitle:
					return StiLocalization.Get("Components", "StiReportTitleBand");

				case StiStyleComponentPlacement.ReportSummary:
					return StiLocalization.Get("Components", "StiReportSummaryBand");

				case StiStyleComponentPlacement.PageHeader:
					return StiLocalization.Get("Components", "StiPageHeaderBand");

				case StiStyleComponentPlacement.PageFooter:
					return StiLocalization.Get("Components", "StiPageFooterBand");

				case StiStyleComponentPlacement.GroupHeader:
					return StiLocalization.Get("Components", "StiGroupHeaderBand");

				case StiStyleComponentPlacement.GroupFooter:
					return StiLocalization.Get("Components", "StiGroupFooterBand");

				case StiStyleComponentPlacement.Header:
					return StiLocalization.Get("Components", "StiHeaderBand");

				case StiStyleComponentPlacement.Footer:
					return StiLocalization.Get("Components", "StiFooterBand");

				case StiStyleComponentPlacement.ColumnHeader:
					return StiLocalization.Get("Components", "StiColumnHeaderBand");

				case StiStyleComponentPlacement.ColumnFooter:
					return StiLocalization.Get("Components", "StiColumnFooterBand");

				case StiStyleComponentPlacement.Data:
					return StiLocalization.Get("Components", "StiDataBand");

				case StiStyleComponentPlacement.EvenStyle:
					return StiLocalization.Get("PropertyMain", "EvenStyle");

				case StiStyleComponentPlacement.OddStyle:
					return StiLocalization.Get("PropertyMain", "OddStyle");

				case StiStyleComponentPlacement.Table:
					return StiLocalization.Get("Components", "StiTable");

				case StiStyleComponentPlacement.HierarchicalBand:
					return StiLocalization.Get("Components", "StiHierarchicalBand");

				case StiStyleComponentPlacement.Child:
					return StiLocalization.Get("Components", "StiChildBand");

				case StiStyleComponentPlacement.Empty:
					return StiLocalization.Get("Components", "StiEmptyBand");

				case StiStyleComponentPlacement.Overlay:
					return StiLocalization.Get("Components", "StiOverlayBand");

				case StiStyleComponentPlacement.Panel:
					return StiLocalization.Get("Components", "StiPanel");

				case StiStyleComponentPlacement.Page:
					return StiLocalization.Get("Components", "StiPage");
			}

			return string.Empty;
		}

		/// <summary>
		/// Reverse lookup of the captions by exact string equality under the current language. Text
		/// that matches no caption, including an empty string, yields Header.
		/// </summary>
		private StiStyleComponentPlacement ConvertStringToPlacement(string placement)
		{
			if (placement == StiLocalization.Get("Components", "StiReportTitleBand")) return StiStyleComponentPlacement.ReportTitle;
			if (placement == StiLocalization.Get("Components", "StiReportSummaryBand")) return StiStyleComponentPlacement.ReportTitle;
			if (placement == StiLocalization.Get("Components", "StiPageHeaderBand")) return StiStyleComponentPlacement.PageHeader;
			if (placement == StiLocalization.Get("Components", "StiPageFooterBand")) return StiStyleComponentPlacement.PageFooter;
			if (placement == StiLocalization.Get("Components", "StiGroupHeaderBand")) return StiStyleComponentPlacement.GroupHeader;
			if (placement == StiLocalization.Get("Components", "StiGroupFooterBand")) return StiStyleComponentPlacement.GroupFooter;

			if (placement == StiLocalization.Get("Components", "StiHeaderBand")) return StiStyleComponentPlacement.Header;
			if (placement == StiLocalization.Get("Components", "StiFooterBand")) return StiStyleComponentPlacement.Footer;
			if (placement == StiLocalization.Get("Components", "StiColumnHeaderBand")) return StiStyleComponentPlacement.ColumnHeader;
			if (placement == StiLocalization.Get("Components", "StiColumnFooterBand")) return StiStyleComponentPlacement.ColumnFooter;
			if (placement == StiLocalization.Get("Components", "StiDataBand")) return StiStyleComponentPlacement.Data;

			if (placement == StiLocalization.Get("PropertyMain", "EvenStyle")) return StiStyleComponentPlacement.EvenStyle;
			if (placement == StiLocalization.Get("PropertyMain", "OddStyle")) return StiStyleComponentPlacement.OddStyle;

			if (placement == StiLocalization.Get("Components", "StiTable")) return StiStyleComponentPlacement.Table;
			if (placement == StiLocalization.Get("Components", "StiHierarchicalBand")) return StiStyleComponentPlacement.HierarchicalBand;
			if (placement == StiLocalization.Get("Components", "StiChildBand")) return StiStyleComponentPlacement.Child;
			if (placement == StiLocalization.Get("Components", "StiEmptyBand")) return StiStyleComponentPlacement.Empty;
			if (placement == StiLocalization.Get("Components", "StiOverlayBand")) return StiStyleComponentPlacement.Overlay;
			if (placement == StiLocalization.Get("Components", "StiPanel")) return StiStyleComponentPlacement.Panel;
			if (placement == StiLocalization.Get("Components", "StiPage")) return StiStyleComponentPlacement.Page;
			
			return StiStyleComponentPlacement.Header;
		}

		/// <summary>
		/// Maps a location to a localized alignment caption. The nine corner and middle values use
		/// ContentAlignment keys; the edges and centers use HorizontalAlignment, VertAlignment or
		/// toolbar keys. Values without a case give an empty string.
		/// </summary>
		private string ConvertLocationToString(StiStyleLocation location)
		{
			switch (location)
			{
				case StiStyleLocation.TopLeft:
					return StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft");

				case StiStyleLocation.TopCenter:
					return StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter");

				case StiStyleLocation.TopRight:
					return StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight");

				case StiStyleLocation.MiddleLeft:
					return StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft");

				case StiStyleLocation.MiddleCenter:
					return StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter");

				case StiStyleLocation.MiddleRight:
					return StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight");

				case StiStyleLocation.BottomLeft:
					return StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft");

				case StiStyleLocation.BottomCenter:
					return StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter");

				case StiStyleLocation.BottomRight:
					return StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight");

				case StiStyleLocation.Left:
					return StiLocalization.Get("PropertyEnum", "HorizontalAlignmentLeft");

				case StiStyleLocation.CenterHorizontal:
					return StiLocalization.Get("Toolbars", "CenterHorizontally");

				case StiStyleLocation.Right:
					return StiLocalization.Get("PropertyEnum", "HorizontalAlignmentRight");

				case StiStyleLocation.Top:
					return StiLocalization.Get("PropertyEnum", "StiVertAlignmentTop");

				case StiStyleLocation.CenterVertical:
					return StiLocalization.Get("Toolbars", "CenterVertically");

				case StiStyleLocation.Bottom:
					return StiLocalization.Get("PropertyEnum", "StiVertAlignmentBottom");
			}

			return string.Empty;
		}

		/// <summary>
		/// Matches the same captions exactly. Unmatched text, including an empty string, yields
		/// None.
		/// </summary>
		private StiStyleLocation ConvertStringToLocation(string location)
		{
			if (location == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft")) return StiStyleLocation.TopLeft;
			if (location == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter")) return StiStyleLocation.TopCenter;
			if (location == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight")) return StiStyleLocation.TopRight;
			if (location == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft")) return StiStyleLocation.MiddleLeft;
			if (location == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter")) return StiStyleLocation.MiddleCenter;
			if (location == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight")) return StiStyleLocation.MiddleRight;
			if (location == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft")) return StiStyleLocation.BottomLeft;
			if (location == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter")) return StiStyleLocation.BottomCenter;
			if (location == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight")) return StiStyleLocation.BottomRight;

			if (location == StiLocalization.Get("PropertyEnum", "HorizontalAlignmentLeft")) return StiStyleLocation.Left;
			if (location == StiLocalization.Get("Toolbars", "CenterHorizontally")) return StiStyleLocation.CenterHorizontal;
			if (location == StiLocalization.Get("PropertyEnum", "HorizontalAlignmentRight")) return StiStyleLocation.Right;

			if (location == StiLocalization.Get("PropertyEnum", "StiVertAlignmentTop")) return StiStyleLocation.Top;
			if (location == StiLocalization.Get("Toolbars", "CenterVertically")) return StiStyleLocation.CenterVertical;
			if (location == StiLocalization.Get("PropertyEnum", "StiVertAlignmentBottom")) return StiStyleLocation.Bottom;

			return StiStyleLocation.None;
		}
		
		/// <summary>
		/// Only five component types have captions; any other type gives an empty string.
		/// </summary>
		private string ConvertComponentTypeToString(StiStyleComponentType componentType)
		{
			switch (componentType)
			{
				case StiStyleComponentType.Image:
					return StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeImage");

				case StiStyleComponentType.Primitive:
					return StiLocalization.Get("PropertyEnum", "StiStyleComponentTypePrimitive");

				case StiStyleComponentType.Text:
					return StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeText");

				case StiStyleComponentType.CrossTab:
					return StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCrossTab");

				case StiStyleComponentType.Chart:
					return StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeChart");
			}

			return string.Empty;
		}

		/// <summary>
		/// Unmatched text falls back to Text, which is also the component type of a newly added
		/// zone.
		/// </summary>
		private StiStyleComponentType ConvertStringToComponentType(string componentType)
		{
			if (componentType == StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeImage")) return StiStyleComponentType.Image;
			if (componentType == StiLocalization.Get("PropertyEnum", "StiStyleComponentTypePrimitive")) return StiStyleComponentType.Primitive;
			if (componentType == StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeText")) return StiStyleComponentType.Text;
			if (componentType == StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCrossTab")) return StiStyleComponentType.CrossTab;
			if (componentType == StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeChart")) return StiStyleComponentType.Chart;
			
			return StiStyleComponentType.Text;
		}

		/// <summary>
		/// Turns an operation into the localized caption that AddLevelCondition writes into a combo
		/// box. Operations without a case give an empty string.
		/// </summary>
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

			return string.Empty;
		}

		/// <summary>
		/// Inverts ConvertConditionToString by exact comparison with the localized captions, so it
		/// depends on the same language being active as when the zones were built. EndingWith has
		/// no test of its own because it is the fallback: its caption, an empty string and any
		/// other unmatched text all map to EndingWith.
		/// </summary>
		private StiStyleConditionOperation ConvertStringToCondition(string operation)
		{
			if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo")) return StiStyleConditionOperation.EqualTo;
			if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo")) return StiStyleConditionOperation.NotEqualTo;
			if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan")) return StiStyleConditionOperation.GreaterThan;
			if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo")) return StiStyleConditionOperation.GreaterThanOrEqualTo;
			if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan")) return StiStyleConditionOperation.LessThan;
			if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo")) return StiStyleConditionOperation.LessThanOrEqualTo;
			if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining")) return StiStyleConditionOperation.Containing;
			if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining")) return StiStyleConditionOperation.NotContaining;
			if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith")) return StiStyleConditionOperation.BeginningWith;
			
			return StiStyleConditionOperation.EndingWith;
		}

		/// <summary>
		/// Builds one zone for a condition and returns it without adding it to zcConditions; both
		/// callers add it themselves and move it to index 0.
		/// </summary>
		private StiStyleConditionZoneControl AddLevelCondition(StiStyleConditionType type, 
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
			// Whether the edited style is one of these three style classes is passed to the zone's
			// constructor, together with the values the zone displays.
			var isStyle = style is StiStyle || style is StiDialogStyle || style is StiWatermarkStyle;

			var zone = new StiStyleConditionZoneControl(placement, placementNestedLevel, isStyle, componentType, location);

			// Each checkbox reflects one flag bit. For example, a type of Placement | Location
			// checks only the placement and location boxes.
			zone.checkBoxPlacement.Checked = (type & StiStyleConditionType.Placement) > 0;
			zone.checkBoxPlacementNestedLevel.Checked = (type & StiStyleConditionType.PlacementNestedLevel) > 0;
			zone.checkBoxComponentType.Checked = (type & StiStyleConditionType.ComponentType) > 0;
			zone.checkBoxLocation.Checked = (type & StiStyleConditionType.Location) > 0;
			zone.checkBoxName.Checked = (type & StiStyleConditionType.ComponentName) > 0;

			// Each combo box offers only the operations that suit its value: equality for
			// placement, component type and location, the six comparisons for the numeric nested
			// level, and the text operations for the name. Its Text is then set to the caption of
			// the stored operation, which FillConditions later parses back.
			zone.comboBoxOperationPlacement.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
			zone.comboBoxOperationPlacement.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
			zone.comboBoxOperationPlacement.Text = ConvertConditionToString(operationPlacement);

			zone.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
			zone.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
			zone.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
			zone.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
			zone.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
			zone.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
			zone.comboBoxOperationPlacementNestedLevel.Text = ConvertConditionToString(operationPlacementNestedLevel);

			zone.comboBoxOperationComponentType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
			zone.comboBoxOperationComponentType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
			zone.comboBoxOperationComponentType.Text = ConvertConditionToString(operationComponentType);

			zone.comboBoxOperationLocation.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
			zone.comboBoxOperationLocation.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
			zone.comboBoxOperationLocation.Text = ConvertConditionToString(operationLocation);
			
			zone.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
			zone.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
			zone.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
			zone.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
			zone.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
			zone.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
			zone.comboBoxOperationName.Text = ConvertConditionToString(operationName);

			// The name goes into the text box as given; FillConditions reads it back unchanged.
			zone.textBoxName.Text = componentName;

			return zone;
		}
		#endregion
		
		#region Event
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			var timer = new Timer();
			timer.Interval = 300;
			timer.Tick += new EventHandler((o, args) =>
			{
				timer.Stop();

				if (zcConditions.Controls.Count > 0)
					(zcConditions.Controls[0] as StiStyleConditionZoneControl).Focus();
			});
		}
		#endregion

		#region Methods
		#region Event Handlers
		/// <summary>
		/// Adds a blank condition with only the Placement flag checked, every operation set to
		/// EqualTo, placement and location set to None, nested level 1, component type Text and an
		/// empty name.
		/// </summary>
		private void ButtonAddLevel_Click(object sender, EventArgs e)
		{
			StiStyleConditionZoneControl zone = AddLevelCondition(
				StiStyleConditionType.Placement,
				StiStyleConditionOperation.EqualTo,
				 StiStyleConditionOperation.EqualTo,
				 StiStyleConditionOperation.EqualTo,
				 StiStyleConditionOperation.EqualTo,
				 StiStyleConditionOperation.EqualTo,
				 StiStyleComponentPlacement.None,
				 1,
				 StiStyleComponentType.Text,
				 StiStyleLocation.None,
				 string.Empty);

			this.zcConditions.Controls.Add(zone);
			// Placed at index 0 like the zones from BuildConditions, so FillConditions stores it
			// after the existing conditions.
			this.zcConditions.Controls.SetChildIndex(zone, 0);
		}

		/// <summary>
		/// Because InitializeComponent sets KeyPreview, this runs for keys pressed in any child
		/// control. Escape closes the form and marks the key as handled.
		/// </summary>
		private void This_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}

		/// <summary>
		/// Saves the form settings on every close, matching the StiFormSettings.Load call in the
		/// constructor.
		/// </summary>
		private void This_FormClosed(object sender, FormClosedEventArgs e)
		{
			StiFormSettings.Save(this);
		}

		/// <summary>
		/// Writes the zones back into the collection before setting DialogResult. btOk has no
		/// DialogResult of its own in InitializeComponent, so this assignment is what ends a modal
		/// ShowDialog with OK.
		/// </summary>
		private void This_OkClick(object sender, EventArgs e)
		{
			FillConditions(conditions);
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// Closes without calling FillConditions, so the collection keeps its contents.
		/// </summary>
		private void This_CancelClick(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Reachable only when the help button is shown, which the constructor turns on from
		/// StiOptions.Appearance.ShowFormsHelp.
		/// </summary>
		private void This_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.Appearance);
		}
		#endregion
		#endregion

		#region Fields
		/// <summary>
		/// The collection taken from style.Conditions in the constructor. On OK, FillConditions
		/// clears and refills this same object.
		/// </summary>
		private StiStyleConditionsCollection conditions;
		/// <summary>
		/// The edited style; AddLevelCondition checks its class for every zone it builds.
		/// </summary>
		private StiBaseStyle style;
		#endregion

		#region Fields Controls
		/// <summary>
		/// Owns designer-created components and is disposed in Dispose.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Holds the condition zones. Their child order encodes the condition order, as described
		/// in FillConditions.
		/// </summary>
		private Design.Controls.StiZoneContainerControl zcConditions;
		private StiButton btCancel;
		private StiButton btOk;
		private StiButtonPanel stiGroupLine1;
		private StiButton tbAddCondition;
		private StiPanelBox panelContainer;
        private StiToolButton separatorButtons;
        #endregion

        /// <summary>
        /// Order matters here. Controls must exist before Localize and the form settings load, and
        /// style must be assigned before BuildConditions because AddLevelCondition tests its class.
        /// </summary>
        public StiStyleConditionsEditorForm(StiBaseStyle style)
		{
            StiFormExt.InitializeNetCoreFont(this);
			this.DoubleBuffered = true;

			InitializeComponent();

			// In the designer the constructor stops here, so no style is read and no conditions
			// are built.
			if (DesignMode) return;

			if (StiOptions.Appearance.ShowFormsHelp)
			    this.HelpButton = true;

			this.style = style;
			// A null style throws at this line.
			this.conditions = style.Conditions;

			Localize();
			StiSettings.Load();

			StiFormSettings.Load(this, false, false);

			BuildConditions(conditions);
			
			this.ShowIcon = false;
		}
		#region Component Designer generated code
        /// <summary>
        /// Disposes the designer container when disposing, then lets the base form release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the dialog: the Add Condition button at the top, zcConditions filling a padded
		/// panel anchored on all sides, and OK, a separator and Cancel docked right in a bottom
		/// panel. It wires the click and form events, makes btOk and btCancel the accept and cancel
		/// buttons, and turns on KeyPreview for This_KeyDown.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.tbAddCondition = new Stimulsoft.Controls.StiButton();
            this.zcConditions = new Stimulsoft.Report.Design.Controls.StiZoneContainerControl();
            this.panelContainer = new Stimulsoft.Controls.StiPanelBox();
            this.stiGroupLine1.SuspendLayout();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.FixedHeight = true;
            this.btCancel.Location = new System.Drawing.Point(553, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 26);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // btOk
            // 
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.FixedHeight = true;
            this.btOk.Location = new System.Drawing.Point(470, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 26);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.btOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.btCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 422);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(640, 50);
            this.stiGroupLine1.TabIndex = 2;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(545, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // tbAddCondition
            // 
            this.tbAddCondition.FixedHeight = true;
            this.tbAddCondition.Location = new System.Drawing.Point(12, 12);
            this.tbAddCondition.Name = "tbAddCondition";
            this.tbAddCondition.Size = new System.Drawing.Size(113, 26);
            this.tbAddCondition.TabIndex = 0;
            this.tbAddCondition.Text = "Add Condition";
            this.tbAddCondition.UseVisualStyleBackColor = true;
            this.tbAddCondition.Click += new System.EventHandler(this.ButtonAddLevel_Click);
            // 
            // zcConditions
            // 
            this.zcConditions.AllowDrop = true;
            this.zcConditions.AutoScroll = true;
            this.zcConditions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zcConditions.Location = new System.Drawing.Point(6, 6);
            this.zcConditions.Margin = new System.Windows.Forms.Padding(2);
            this.zcConditions.Name = "zcConditions";
            this.zcConditions.Padding = new System.Windows.Forms.Padding(1);
            this.zcConditions.ShowBorder = true;
            this.zcConditions.Size = new System.Drawing.Size(604, 347);
            this.zcConditions.TabIndex = 0;
            // 
            // panelContainer
            // 
            this.panelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContainer.Controls.Add(this.zcConditions);
            this.panelContainer.Location = new System.Drawing.Point(12, 48);
            this.panelContainer.Margin = new System.Windows.Forms.Padding(2);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new System.Windows.Forms.Padding(6);
            this.panelContainer.Size = new System.Drawing.Size(616, 359);
            this.panelContainer.TabIndex = 1;
            // 
            // StiStyleConditionsEditorForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(640, 472);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.tbAddCondition);
            this.Controls.Add(this.stiGroupLine1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 459);
            this.Name = "StiStyleConditionsEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Conditions";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.stiGroupLine1.ResumeLayout(false);
            this.panelContainer.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
