using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Stimulsoft.Report.Viewer.Avalonia.Controls.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Controls
{
	public sealed class StiTimePicker : TimePicker, IStiAvaloniaControl
	{
		#region IStiAvaloniaControl
		public StiTimePicker()
		{
			// Requests the theme registered under the StiTimePicker ID at construction, before
			// templating.
			StiAvaloniaThemeHelper.LoadControlTheme(this);
		}
		
		public StiAvaloniaControlID GetID()
		{
			return StiAvaloniaControlID.StiTimePicker;
		}
		#endregion
	}
}
