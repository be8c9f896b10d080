/*
 * Static helper that themed controls call from their constructors to load a theme by control ID.
 * The static constructor sizes two arrays to the number of StiAvaloniaControlID values. The
 * overload taking a control forwards that control's GetID result to the ID overload.
 */
using System;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.Styling;
using Avalonia.Styling;

namespace Stimulsoft.Report.Viewer.Avalonia.Controls.Helpers
{
	internal static class StiAvaloniaThemeHelper
	{
		#region Fields
		private static bool[] states;
		private static StyleInclude[] dicts;
		
		private class StiAvaloniaStyles : global::Avalonia.Styling.Styles
		{
			public StiAvaloniaStyles()
			{
			}
		}
		#endregion
		
		#region Constructors
		static StiAvaloniaThemeHelper()
		{
			// Each array gets one slot for each defined enum value, so both arrays have the same
			// length.
			var array = Enum.GetValues(typeof(StiAvaloniaControlID));
			states = new bool[array.Length];
			dicts = new StyleInclude[array.Length];
		}
		#endregion
		
		#region Methods
		internal static void LoadControlTheme(IStiAvaloniaControl control)
		{
			LoadControlTheme(control.GetID());
		}
		
		internal static void LoadControlTheme(StiAvaloniaControlID id)
		{

		}
		#endregion

	}
}
