using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar.Controls
{
	/// <summary>
	/// A host that lays ScrollOverrideControl (one of its children) inside its border and shows its
	/// own ScrollBarAdv bars over the scroll bars of that control, in step with them: the bars read
	/// the control's scroll state and a move of a bar scrolls the control. The scroll state is read
	/// from the Windows window of the control; elsewhere the control's own scroll bars show.
	/// </summary>
	[ToolboxItem(false)]
	public class ScrollbarControl: Control
	{
		#region Fields
		private const int WM_SIZE=0x0005;
		private const int WM_PAINT=0x000F;
		private const int WM_KEYDOWN=0x0100;
		private const int WM_HSCROLL=0x0114;
		private const int WM_VSCROLL=0x0115;
		private const int WM_MOUSEWHEEL=0x020A;
		private const int WM_NCCALCSIZE=0x0083;
		private const int SB_HORZ=0;
		private const int SB_VERT=1;
		private const int SB_THUMBPOSITION=4;
		private const int SIF_ALL=0x17;
		private const int GWL_STYLE=-16;
		private const int WS_HSCROLL=0x00100000;
		private const int WS_VSCROLL=0x00200000;

		private readonly ScrollBarAdv m_VScrollBar;
		private readonly ScrollBarAdv m_HScrollBar;
		private Control m_ScrollOverrideControl;
		private HostedWindow m_HostedWindow;
		private bool m_Updating;
		#endregion

		#region Native
		[StructLayout(LayoutKind.Sequential)]
		private struct SCROLLINFO
		{
			public int cbSize;
			public int fMask;
			public int nMin;
			public int nMax;
			public int nPage;
			public int nPos;
			public int nTrackPos;
		}

		[DllImport("user32.dll")]
		private static extern bool GetScrollInfo(IntPtr hwnd, int bar, ref SCROLLINFO info);

		[DllImport("user32.dll", EntryPoint="GetWindowLong")]
		private static extern int GetWindowLong(IntPtr hwnd, int index);

		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Listens to the window of the hosted control and brings the bars in step after the
		/// messages that scroll it or change its size or content.
		/// </summary>
		private class HostedWindow: NativeWindow
		{
			private readonly ScrollbarControl m_Owner;

			public HostedWindow(ScrollbarControl owner)
			{
				m_Owner=owner;
			}

			protected override void WndProc(ref Message m)
			{
				base.WndProc(ref m);
				switch(m.Msg)
				{
					case WM_SIZE:
					case WM_PAINT:
					case WM_KEYDOWN:
					case WM_HSCROLL:
					case WM_VSCROLL:
					case WM_MOUSEWHEEL:
					case WM_NCCALCSIZE:
						m_Owner.UpdateScrollBars();
						break;
				}
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the style of the host's background and border.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();

		/// <summary>
		/// Gets or sets the hosted control whose scroll bars the host's bars stand over.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control ScrollOverrideControl
		{
			get {return m_ScrollOverrideControl;}
			set
			{
				if(m_ScrollOverrideControl==value) return;
				if(m_ScrollOverrideControl!=null)
				{
					m_ScrollOverrideControl.HandleCreated-=HostedHandleCreated;
					m_ScrollOverrideControl.HandleDestroyed-=HostedHandleDestroyed;
					ReleaseHostedWindow();
				}
				m_ScrollOverrideControl=value;
				if(value!=null)
				{
					value.HandleCreated+=HostedHandleCreated;
					value.HandleDestroyed+=HostedHandleDestroyed;
					if(value.IsHandleCreated) AssignHostedWindow();
				}
				PerformLayout();
			}
		}

		/// <summary>
		/// The bars stand over the control's scroll bars where its Windows window can be read.
		/// </summary>
		private static bool CanOverride
		{
			get {return Environment.OSVersion.Platform==PlatformID.Win32NT;}
		}
		#endregion

		#region Methods
		private void HostedHandleCreated(object sender, EventArgs e)
		{
			AssignHostedWindow();
			UpdateScrollBars();
		}

		private void HostedHandleDestroyed(object sender, EventArgs e)
		{
			ReleaseHostedWindow();
		}

		private void AssignHostedWindow()
		{
			if(!CanOverride || m_HostedWindow!=null) return;
			m_HostedWindow=new HostedWindow(this);
			m_HostedWindow.AssignHandle(m_ScrollOverrideControl.Handle);
		}

		private void ReleaseHostedWindow()
		{
			m_HostedWindow?.ReleaseHandle();
			m_HostedWindow=null;
		}

		/// <summary>
		/// The area inside the border, where the hosted control stands.
		/// </summary>
		private Rectangle GetContentBounds()
		{
			var style=BackgroundStyle;
			var left=style.BorderLeft==eStyleBorderType.None ? 0 : style.BorderLeftWidth;
			var top=style.BorderTop==eStyleBorderType.None ? 0 : style.BorderTopWidth;
			var right=style.BorderRight==eStyleBorderType.None ? 0 : style.BorderRightWidth;
			var bottom=style.BorderBottom==eStyleBorderType.None ? 0 : style.BorderBottomWidth;
			return new Rectangle(left, top, Math.Max(0, Width-left-right), Math.Max(0, Height-top-bottom));
		}

		/// <summary>
		/// Places the bars over the scroll bars that the hosted control shows and gives them its
		/// range, page and position; hides them where it shows none.
		/// </summary>
		protected void UpdateScrollBars()
		{
			var hosted=m_ScrollOverrideControl;
			if(m_Updating) return;
			if(!CanOverride || hosted==null || hosted.IsDisposed || !hosted.IsHandleCreated)
			{
				m_VScrollBar.Visible=false;
				m_HScrollBar.Visible=false;
				return;
			}
			m_Updating=true;
			try
			{
				var style=GetWindowLong(hosted.Handle, GWL_STYLE);
				var barWidth=hosted.Width-hosted.ClientSize.Width;
				var barHeight=hosted.Height-hosted.ClientSize.Height;
				var showV=(style & WS_VSCROLL)!=0 && barWidth>0;
				var showH=(style & WS_HSCROLL)!=0 && barHeight>0;
				UpdateScrollBar(m_VScrollBar, SB_VERT, showV, new Rectangle(hosted.Right-barWidth, hosted.Top, barWidth, hosted.Height-(showH ? barHeight : 0)));
				UpdateScrollBar(m_HScrollBar, SB_HORZ, showH, new Rectangle(hosted.Left, hosted.Bottom-barHeight, hosted.Width-(showV ? barWidth : 0), barHeight));
			}
			finally
			{
				m_Updating=false;
			}
		}

		private void UpdateScrollBar(ScrollBarAdv scrollBar, int bar, bool show, Rectangle bounds)
		{
			var info=new SCROLLINFO {cbSize=Marshal.SizeOf(typeof(SCROLLINFO)), fMask=SIF_ALL};
			if(!show || !GetScrollInfo(m_ScrollOverrideControl.Handle, bar, ref info))
			{
				scrollBar.Visible=false;
				return;
			}
			scrollBar.Bounds=bounds;
			scrollBar.LargeChange=Math.Max(1, info.nPage);
			scrollBar.Minimum=info.nMin;
			scrollBar.Maximum=info.nMax;
			scrollBar.Value=info.nPos;
			if(!scrollBar.Visible)
			{
				scrollBar.Visible=true;
				scrollBar.BringToFront();
			}
		}

		private void ScrollBarScroll(object sender, ScrollEventArgs e)
		{
			var hosted=m_ScrollOverrideControl;
			if(m_Updating || !CanOverride || hosted==null || !hosted.IsHandleCreated) return;
			var msg=sender==m_VScrollBar ? WM_VSCROLL : WM_HSCROLL;
			var value=((ScrollBarAdv)sender).Value;
			SendMessage(hosted.Handle, msg, (IntPtr)((value<<16) | SB_THUMBPOSITION), IntPtr.Zero);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			if(m_ScrollOverrideControl!=null && Controls.Contains(m_ScrollOverrideControl))
				m_ScrollOverrideControl.Bounds=GetContentBounds();
			UpdateScrollBars();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			var style=BackgroundStyle;
			var back=style.BackColor.IsEmpty ? BackColor : style.BackColor;
			e.Graphics.Clear(back);
			var color=style.BorderColor.IsEmpty ? SystemColors.ControlDark : style.BorderColor;
			using(var brush=new SolidBrush(color))
			{
				if(style.BorderLeft!=eStyleBorderType.None) e.Graphics.FillRectangle(brush, 0, 0, style.BorderLeftWidth, Height);
				if(style.BorderTop!=eStyleBorderType.None) e.Graphics.FillRectangle(brush, 0, 0, Width, style.BorderTopWidth);
				if(style.BorderRight!=eStyleBorderType.None) e.Graphics.FillRectangle(brush, Width-style.BorderRightWidth, 0, style.BorderRightWidth, Height);
				if(style.BorderBottom!=eStyleBorderType.None) e.Graphics.FillRectangle(brush, 0, Height-style.BorderBottomWidth, Width, style.BorderBottomWidth);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) ScrollOverrideControl=null;
			base.Dispose(disposing);
		}
		#endregion

		public ScrollbarControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			m_VScrollBar=new ScrollBarAdv {Orientation=eOrientation.Vertical, Visible=false};
			m_HScrollBar=new ScrollBarAdv {Orientation=eOrientation.Horizontal, Visible=false};
			m_VScrollBar.Scroll+=ScrollBarScroll;
			m_HScrollBar.Scroll+=ScrollBarScroll;
			Controls.Add(m_VScrollBar);
			Controls.Add(m_HScrollBar);
		}
	}
}
