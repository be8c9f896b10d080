using System;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Provides data for the user actions of a TabStrip (navigate back and forward, close a tab).
	/// Setting Cancel stops the action.
	/// </summary>
	public class TabStripActionEventArgs: EventArgs
	{
		/// <summary>
		/// Set to true to stop the action.
		/// </summary>
		public bool Cancel=false;

		/// <summary>
		/// What made the action.
		/// </summary>
		public readonly eEventSource EventSource;

		public TabStripActionEventArgs(eEventSource eventSource)
		{
			this.EventSource=eventSource;
		}
	}
}
