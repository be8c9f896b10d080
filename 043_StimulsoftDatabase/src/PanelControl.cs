/*
 * Panel with four border flags, each on by default. Each setter stores its flag without a change
 * check, lays out the parent again when there is one, and invalidates the panel so it repaints.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
	[ToolboxItem(false)]
	public class PanelControl : Panel
	{
		private bool fTopBorder;
		private bool fLeftBorder;
		private bool fBottomBorder;
		private bool fRightBorder;

		[DefaultValue(true)]
		public bool TopBorder
		{
			get { return fTopBorder; }
			set { SetTopBorder(value); }
		}

		[DefaultValue(true)]
		public bool LeftBorder
		{
			get { return fLeftBorder; }
			set { SetLeftBorder(value); }
		}

		[DefaultValue(true)]
		public bool BottomBorder
		{
			get { return fBottomBorder; }
			set { SetBottomBorder(value); }
		}

		[DefaultValue(true)]
		public bool RightBorder
		{
			get { return fRightBorder; }
			set { SetRightBorder(value); }
		}


		public PanelControl()
		{
			fTopBorder = true;
			fLeftBorder = true;
			fBottomBorder = true;
			fRightBorder = true;
		}

		/// <summary>
		/// Border setters do not require a Parent; Parent is checked before use. The parent's
		/// layout is rerun because a border change alters the client area.
		/// </summary>
		private void SetBottomBorder(bool Value)
		{
			fBottomBorder = Value;			
			if (Parent != null)
				Parent.PerformLayout();
			Invalidate();
		}

		private void SetLeftBorder(bool Value)
		{
			fLeftBorder = Value;
			if (Parent != null)
				Parent.PerformLayout();
			Invalidate();
		}

		private void SetRightBorder(bool Value)
		{
			fRightBorder = Value;
			if (Parent != null)
				Parent.PerformLayout();
			Invalidate();
		}

		private void SetTopBorder(bool Value)
		{
			fTopBorder = Value;
			if (Parent != null)
				Parent.PerformLayout();
			Invalidate();
		}				

		/// <summary>
		/// These wrap the scroll bar flags inherited from ScrollableControl and are virtual, so a
		/// subclass can report its own scroll state.
		/// </summary>
		public virtual bool GetVScrollVisible()
		{
			return VScroll;
		}

		public virtual bool GetHScrollVisible()
		{
			return HScroll;
		}
	}
}
