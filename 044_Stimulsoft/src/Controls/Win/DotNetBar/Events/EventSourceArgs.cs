using System;

namespace Stimulsoft.Controls.Win.DotNetBar.Events
{
	/// <summary>
	/// Tells what made an item run: the mouse, the keyboard (with the shortcut key pressed) or code.
	/// </summary>
	public class EventSourceArgs: EventArgs
	{
		/// <summary>
		/// What made the item run.
		/// </summary>
		public readonly eEventSource Source;

		/// <summary>
		/// The shortcut that ran the item, when the keyboard did.
		/// </summary>
		public readonly eShortcut Key;

		public EventSourceArgs(eEventSource source)
		{
			this.Source=source;
		}

		public EventSourceArgs(eEventSource source, eShortcut key): this(source)
		{
			this.Key=key;
		}
	}
}
