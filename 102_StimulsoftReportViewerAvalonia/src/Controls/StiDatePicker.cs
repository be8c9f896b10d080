/*
 * Date picker that asks StiAvaloniaThemeHelper for its theme during construction and reports
 * StiDatePicker as its control ID.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Stimulsoft.Report.Viewer.Avalonia.Controls.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Controls
{
	public sealed class StiDatePicker : DatePicker, IStiAvaloniaControl
	{
		#region IStiAvaloniaControl
		public StiDatePicker()
		{
			StiAvaloniaThemeHelper.LoadControlTheme(this);
		}
		
		public StiAvaloniaControlID GetID()
		{
			return StiAvaloniaControlID.StiDatePicker;
		}
		#endregion
	}
}
