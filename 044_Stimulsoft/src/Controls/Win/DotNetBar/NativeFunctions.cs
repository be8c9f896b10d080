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

		/// <summary>
		/// Places the window in size, position and z-order (after hWndInsertAfter) by the flags.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags);
		#endregion

		#region enum WindowPosFlags
		/// <summary>
		/// The flags of SetWindowPos.
		/// </summary>
		[Flags]
		public enum WindowPosFlags
		{
			SWP_NOSIZE = 0x0001,
			SWP_NOMOVE = 0x0002,
			SWP_NOZORDER = 0x0004,
			SWP_NOACTIVATE = 0x0010,
			SWP_SHOWWINDOW = 0x0040,
			SWP_HIDEWINDOW = 0x0080
		}
		#endregion

		#region Properties
		/// <summary>
		/// Whether the system draws the drop shadow of popups itself.
		/// </summary>
		public static bool ShowDropShadow => System.Windows.Forms.SystemInformation.IsDropShadowEnabled;

		/// <summary>
		/// Whether windows can be drawn semi-transparent (layered windows of Windows).
		/// </summary>
		public static bool AlphaBlendingSupported => Environment.OSVersion.Platform == PlatformID.Win32NT;
		#endregion
	}
}
