/*
 * A two-value side choice for quick buttons. Left is 0 and so is the default.
 */
#region Using
using System.Windows;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

using Stimulsoft.Report.Buttons;
using Stimulsoft.Report.Dialogs;
#endregion

namespace Stimulsoft.Report.QuickButtons
{
	public enum StiQuickButtonAlignment
	{
		Left,
		Right
	}
}
