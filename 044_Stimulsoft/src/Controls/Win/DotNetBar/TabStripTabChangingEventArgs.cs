using System;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Provides data for the TabStrip.SelectedTabChanging event. Setting Cancel keeps the old selection.
	/// </summary>
	public class TabStripTabChangingEventArgs: EventArgs
	{
		/// <summary>
		/// The tab that is selected now.
		/// </summary>
		public readonly TabItem OldTab;

		/// <summary>
		/// The tab that is about to be selected.
		/// </summary>
		public readonly TabItem NewTab;

		/// <summary>
		/// What changes the selection.
		/// </summary>
		public readonly eEventSource EventSource;

		/// <summary>
		/// Set to true to keep the old selection.
		/// </summary>
		public bool Cancel=false;

		public TabStripTabChangingEventArgs(TabItem oldTab, TabItem newTab, eEventSource eventSource)
		{
			this.OldTab=oldTab;
			this.NewTab=newTab;
			this.EventSource=eventSource;
		}
	}
}
