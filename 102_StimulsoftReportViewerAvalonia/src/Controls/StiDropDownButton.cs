/*
 * Two drop-down button variants that differ only in the control ID they report. Each asks
 * StiAvaloniaThemeHelper during construction to load the theme for that ID.
 */
using Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Controls.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Controls
{
	public sealed class StiDropDownButton : DropDownButton, IStiAvaloniaControl
	{
		#region IStiAvaloniaControl
		public StiDropDownButton()
		{
			StiAvaloniaThemeHelper.LoadControlTheme(this);
		}
		
		public StiAvaloniaControlID GetID()
		{
			return StiAvaloniaControlID.StiDropDownButton;
		}
		#endregion
	}

	/// <summary>
	/// Shares its base class with StiDropDownButton, so the ID it reports is the only difference
	/// between the two.
	/// </summary>
	public sealed class StiDropDownButton2 : DropDownButton, IStiAvaloniaControl
	{
		#region IStiAvaloniaControl
		public StiDropDownButton2()
		{
			StiAvaloniaThemeHelper.LoadControlTheme(this);
		}

		public StiAvaloniaControlID GetID()
		{
			return StiAvaloniaControlID.StiDropDownButton2;
		}
		#endregion
	}
}
