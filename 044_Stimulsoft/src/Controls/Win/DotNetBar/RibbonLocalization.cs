using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The texts a RibbonControl shows for its quick access toolbar and its minimize command.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class RibbonLocalization
	{
		public string QatAddItemText { get; set; } = "Add to Quick Access Toolbar";
		public string QatRemoveItemText { get; set; } = "Remove from Quick Access Toolbar";
		public string QatPlaceAboveRibbonText { get; set; } = "Place Quick Access Toolbar above the Ribbon";
		public string QatPlaceBelowRibbonText { get; set; } = "Place Quick Access Toolbar below the Ribbon";
		public string QatCustomizeText { get; set; } = "Customize Quick Access Toolbar...";
		public string QatCustomizeMenuLabel { get; set; } = "Customize Quick Access Toolbar";
		public string QatDialogCaption { get; set; } = "Customize Quick Access Toolbar";
		public string QatDialogCategoriesLabel { get; set; } = "Choose commands from:";
		public string QatDialogAddButton { get; set; } = "&Add >>";
		public string QatDialogRemoveButton { get; set; } = "&Remove";
		public string QatDialogPlacementCheckbox { get; set; } = "Place Quick Access Toolbar below the Ribbon";
		public string QatDialogOkButton { get; set; } = "OK";
		public string QatDialogCancelButton { get; set; } = "Cancel";
		public string MinimizeRibbonText { get; set; } = "Minimize the Ribbon";
		public string MaximizeRibbonText { get; set; } = "Maximize the Ribbon";
	}
}
