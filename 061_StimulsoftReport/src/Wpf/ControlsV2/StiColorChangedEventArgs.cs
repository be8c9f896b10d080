/*
 * Event arguments carry a single color in a readonly field that the constructor sets once.
 */
#pragma warning disable 1591
using System;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    public class StiColorChangedEventArgs : EventArgs
    {
		public readonly Color Color;

		public StiColorChangedEventArgs(Color color)
		{
			this.Color = color;
        }
    }
}
#pragma warning restore 1591
