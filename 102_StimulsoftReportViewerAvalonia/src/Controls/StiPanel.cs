using Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Controls.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Controls
{
	/// <summary>
	/// Content container whose look comes from the theme registered under the StiPanel ID.
	/// </summary>
	public sealed class StiPanel : ContentControl, IStiAvaloniaControl
	{
		#region IStiAvaloniaControl
		public StiPanel()
		{
			StiAvaloniaThemeHelper.LoadControlTheme(this);
		}
		
		public StiAvaloniaControlID GetID()
		{
			return StiAvaloniaControlID.StiPanel;
		}
		#endregion
	}
}
