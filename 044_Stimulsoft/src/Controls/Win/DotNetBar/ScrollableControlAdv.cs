using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A control whose painted content scrolls: ScrollWidth and ScrollHeight give the size of the content.
	/// </summary>
	[ToolboxItem(true)]
	public class ScrollableControlAdv: ScrollableControl
	{
		public ScrollableControlAdv()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			AutoScroll=true;
		}

		/// <summary>
		/// Gets or sets the width of the content.
		/// </summary>
		[DefaultValue(0)]
		public int ScrollWidth
		{
			get {return AutoScrollMinSize.Width;}
			set {AutoScrollMinSize=new Size(value, AutoScrollMinSize.Height);}
		}

		/// <summary>
		/// Gets or sets the height of the content.
		/// </summary>
		[DefaultValue(0)]
		public int ScrollHeight
		{
			get {return AutoScrollMinSize.Height;}
			set {AutoScrollMinSize=new Size(AutoScrollMinSize.Width, value);}
		}

		/// <summary>
		/// Gets or sets how far the content is scrolled down.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ScrollTop
		{
			get {return -AutoScrollPosition.Y;}
			set {AutoScrollPosition=new Point(-AutoScrollPosition.X, value);}
		}

		/// <summary>
		/// Gets the vertical scroll bar; its Value is how far the content is scrolled down.
		/// </summary>
		[Browsable(false)]
		public VScrollProperties VScrollBar
		{
			get {return VerticalScroll;}
		}
	}
}
