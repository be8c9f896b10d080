using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The shadow window drawn behind a popup where the system draws none: a top-level window that takes no focus,
	/// filled with the shadow color (semi-transparent where alpha blending is supported).
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class PopupShadow : Control
	{
		#region Fields
		private readonly bool alphaBlend;
		#endregion

		#region Properties
		protected override CreateParams CreateParams
		{
			get
			{
				var cp = base.CreateParams;
				cp.Style = unchecked((int)0x80000000);		// WS_POPUP
				cp.ExStyle |= 0x00000080 | 0x08000000;		// WS_EX_TOOLWINDOW | WS_EX_NOACTIVATE
				if (alphaBlend)
					cp.ExStyle |= 0x00080000;				// WS_EX_LAYERED
				return cp;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Draws the shadow again at the window's size.
		/// </summary>
		public void UpdateShadow()
		{
			Invalidate();
			Update();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (var brush = new SolidBrush(alphaBlend ? Color.FromArgb(64, Color.Black) : Color.DimGray))
				e.Graphics.FillRectangle(brush, ClientRectangle);
		}
		#endregion

		public PopupShadow(bool alphaBlend)
		{
			this.alphaBlend = alphaBlend;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}
	}
}
