using System;
using System.Collections;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
	/// <summary>
	/// Represents a collection of tab pages in the tab control.
	/// </summary>
	public class StiTabPagesCollection : CollectionBase
	{
		/// <summary>
		/// The collection holds no pages of its own; every member reads or changes the Controls of
		/// this tab control, so the inherited CollectionBase list stays empty.
		/// </summary>
		private StiTabControl tabControl = null;
		
		/// <summary>
		/// Initializes a new instance of the <b>StiTabPagesCollection</b> class.
		/// </summary>
		public StiTabPagesCollection(StiTabControl tabControl)
		{
			this.tabControl = tabControl;
		}

		/// <summary>
		/// Removes all tab pages in the collection.
		/// </summary>
		public void Clear()
		{
			// Clearing removes every child control of the tab control, not only tab pages.
			tabControl.Controls.Clear();
		}

		/// <summary>
		/// Gets the number of tab pages in this tab control.
		/// </summary>
		public int Count
		{
			get
			{
				return tabControl.Controls.Count;
			}
		}

		/// <summary>
		/// Adds the specified tab page at the end of the tab page collection.
		/// </summary>
		/// <param name="page">The tab page to add.</param>
		public void Add(StiTabPage page)
		{
			tabControl.Controls.Add(page);
			// Selection follows the add, so the newest page is always the selected one.
			tabControl.SelectedTab = page;
		}

		/// <summary>
		/// Gets a value indicating whether the collection contains the specified tab page.
		/// </summary>
		/// <param name="page">A tab control to find.</param>
		/// <returns>true if the collection contains the specified tab page otherwise false.</returns>
		public bool Contains(StiTabPage page)
		{
			return tabControl.Controls.Contains(page);
		}

		/// <summary>
		/// Returns the index of a tab page.
		/// </summary>
		/// <param name="page">The tab page to search for.</param>
		/// <returns>The index of the tab page if found in the collection; otherwise, -1.</returns>
		public int IndexOf(StiTabPage page)
		{
			return tabControl.Controls.IndexOf(page);
		}

		/// <summary>
		/// Removes an item from the collection.
		/// </summary>
		/// <param name="page">A tab page to remove in the collection.</param>
		public void Remove(StiTabPage page)
		{
			tabControl.Controls.Remove(page);
		}

		/// <summary>
		/// Gets the tab page at the specified indexed location in the collection.
		/// </summary>
		public StiTabPage this[int index]
		{
			get
			{
				// An index outside 0..Count-1 returns null instead of throwing, as does an empty
				// collection.
				if(index < 0 || index >= tabControl.Controls.Count)return null;
				
				// A child control that is not a StiTabPage also comes back as null, because of the
				// "as" cast.
				return (tabControl.Controls[index] as StiTabPage);
			}
		}
	}
}
