/*
 * Mutable data holder, not an EventArgs subclass, with an item array, a selected item and a
 * Processed flag.
 */
namespace Stimulsoft.Report.WpfDesign
{
	public class LoadCustomerLocalizationEventArgs
    {
		public string[] Items;
		public string SelectedItem;
		public bool Processed;
    }
}
