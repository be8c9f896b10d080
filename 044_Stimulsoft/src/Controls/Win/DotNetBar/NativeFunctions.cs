using System;
using System.Runtime.InteropServices;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The calls of the Windows API that the controls over the bars make (the designer's text boxes send their
	/// messages through it).
	/// </summary>
	public static class NativeFunctions
	{
		#region struct POINT
		/// <summary>
		/// A point of the Windows API.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct POINT
		{
			public int x;
			public int y;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Sends the message to the window and returns its result.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
		#endregion
	}
}
