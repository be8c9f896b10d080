using System;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Tells which tab of a SuperTabControl was selected before and which is now.
	/// </summary>
	public class SuperTabStripSelectedTabChangedEventArgs: EventArgs
	{
		public SuperTabStripSelectedTabChangedEventArgs(BaseItem oldValue, BaseItem newValue)
		{
			OldValue=oldValue;
			NewValue=newValue;
		}

		public BaseItem OldValue { get; }

		public BaseItem NewValue { get; }
	}
}
