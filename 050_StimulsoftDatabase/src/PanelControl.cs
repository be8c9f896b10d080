/*
 * A panel with four border flags (top, left, bottom, right), all true at construction, plus public
 * access to whether its scroll bars are shown. Setting a flag asks the parent to lay out again and
 * then repaints the panel; this class stores the flags but does not read them itself.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;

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
			get
			{
				return fTopBorder;
			}
			set
			{
				SetTopBorder(value);
			}
		}

		[DefaultValue(true)]
		public bool LeftBorder
		{
			get
			{
				return fLeftBorder;
			}
			set
			{
				SetLeftBorder(value);
			}
		}

		[DefaultValue(true)]
		public bool BottomBorder
		{
			get
			{
				return fBottomBorder;
			}
			set
			{
				SetBottomBorder(value);
			}
		}

		[DefaultValue(true)]
		public bool RightBorder
		{
			get
			{
				return fRightBorder;
			}
			set
			{
				SetRightBorder(value);
			}
		}

		public PanelControl()
		{
			fTopBorder = true;
			fLeftBorder = true;
			fBottomBorder = true;
			fRightBorder = true;
		}

		/// <summary>
		/// Each border setter re-lays out the parent, when there is one, and repaints.
		/// </summary>
		private void SetBottomBorder(bool Value)
		{
			fBottomBorder = Value;
			// The setters have no change check, so even an unchanged value triggers the layout and
			// the repaint.
			if (base.Parent != null)
				base.Parent.PerformLayout();
			Invalidate();
		}

		private void SetLeftBorder(bool Value)
		{
			fLeftBorder = Value;
			if (base.Parent != null)
				base.Parent.PerformLayout();
			Invalidate();
		}

		private void SetRightBorder(bool Value)
		{
			fRightBorder = Value;
			if (base.Parent != null)
				base.Parent.PerformLayout();
			Invalidate();
		}

		private void SetTopBorder(bool Value)
		{
			fTopBorder = Value;
			if (base.Parent != null)
				base.Parent.PerformLayout();
			Invalidate();
		}

		public virtual bool GetVScrollVisible()
		{
			// VScroll and HScroll are protected on ScrollableControl; these virtual methods expose
			// them to outside callers and let subclasses report their own scroll state.
			return base.VScroll;
		}

		public virtual bool GetHScrollVisible()
		{
			return base.HScroll;
		}
	}
}
