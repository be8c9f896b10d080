/*
 * Event data carrying one integer progress value for a find operation.
 */
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Events
{
	public class StiFindProgressChangedEventArgs : EventArgs
	{
		public int Value { get; }

		public StiFindProgressChangedEventArgs(int value)
		{
			Value = value;
		}
	}
}
