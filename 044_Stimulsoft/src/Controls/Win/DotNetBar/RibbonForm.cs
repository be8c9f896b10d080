using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A form that hosts a RibbonControl. Its frame is the system's; a press in the band of
	/// OffsetHitZone pixels at the top of its client area moves the form, as on a caption.
	/// </summary>
	[ToolboxItem(false)]
	public class RibbonForm: Form
	{
		private const int WM_NCHITTEST=0x84;
		private const int HTCLIENT=1;
		private const int HTCAPTION=2;

		/// <summary>
		/// Gets or sets the height of the band at the top of the client area that acts as the caption.
		/// </summary>
		public static int OffsetHitZone { get; set; } = 14;

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if(m.Msg!=WM_NCHITTEST || (int)m.Result!=HTCLIENT) return;
			var point=PointToClient(new System.Drawing.Point((short)((long)m.LParam & 0xFFFF), (short)(((long)m.LParam>>16) & 0xFFFF)));
			if(point.Y>=0 && point.Y<OffsetHitZone) m.Result=(System.IntPtr)HTCAPTION;
		}
	}
}
