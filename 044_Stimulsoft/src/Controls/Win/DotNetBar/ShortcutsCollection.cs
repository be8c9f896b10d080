using System.Collections.ObjectModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The keyboard shortcuts of an item. The container of the item (a Bar) runs the item's click
	/// when one of them is pressed.
	/// </summary>
	public class ShortcutsCollection: Collection<eShortcut>
	{
	}
}
