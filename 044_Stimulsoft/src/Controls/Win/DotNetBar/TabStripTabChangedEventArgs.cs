using System;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Provides data for the TabStrip.SelectedTabChanged event.
	/// </summary>
	public class TabStripTabChangedEventArgs: EventArgs
	{
		/// <summary>
		/// The tab that was selected before.
		/// </summary>
		public readonly TabItem OldTab;

		/// <summary>
		/// The tab that is selected now.
		/// </summary>
		public readonly TabItem NewTab;

		/// <summary>
		/// What changed the selection.
		/// </summary>
		public readonly eEventSource EventSource;

		public TabStripTabChangedEventArgs(TabItem oldTab, TabItem newTab, eEventSource eventSource)
		{
			this.OldTab=oldTab;
			this.NewTab=newTab;
			this.EventSource=eventSource;
		}
	}
}
