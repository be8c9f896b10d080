using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Keeps the super tooltips of items and controls and shows one at a point of the screen.
	/// </summary>
	[ToolboxItem(true)]
	public class SuperTooltip: Component
	{
		#region Fields
		private readonly Dictionary<object, SuperTooltipInfo> m_Tooltips=new Dictionary<object, SuperTooltipInfo>();
		private ToolTip m_ToolTip=null;
		private Control m_Shown=null;
		#endregion

		#region Properties
		/// <summary>
		/// Gets the help link of the super tooltip shown last, or null.
		/// </summary>
		public static string CurrentSuperTooltipHyperlink { get; protected set; }
		#endregion

		#region Methods
		/// <summary>
		/// Sets the super tooltip of an item or a control; null removes it.
		/// </summary>
		public void SetSuperTooltip(object component, SuperTooltipInfo info)
		{
			if(info==null) m_Tooltips.Remove(component);
			else m_Tooltips[component]=info;
			if(component is BaseItem item) item.SuperTooltip=info==null ? null : this;
		}

		/// <summary>
		/// Gets the super tooltip of an item or a control.
		/// </summary>
		public SuperTooltipInfo GetSuperTooltip(object component)
		{
			SuperTooltipInfo info;
			return m_Tooltips.TryGetValue(component, out info) ? info : null;
		}

		/// <summary>
		/// Shows the super tooltip of the component at a point of the screen.
		/// </summary>
		public void ShowTooltip(object component, Point screenPosition)
		{
			var info=GetSuperTooltip(component);
			if(info!=null) Show(component, info, screenPosition);
		}

		/// <summary>
		/// Shows the super tooltip info for the component (a control or an item) at the mouse.
		/// </summary>
		public void ShowTooltip(object component, SuperTooltipInfo info)
		{
			if(info!=null) Show(component, info, Control.MousePosition);
		}

		private void Show(object component, SuperTooltipInfo info, Point screenPosition)
		{
			var control=component as Control ?? (component as BaseItem)?.ContainerControl;
			if(control==null) return;

			HideTooltip();
			CurrentSuperTooltipHyperlink=info.Hyperlink;
			if(m_ToolTip==null) m_ToolTip=new ToolTip();
			m_ToolTip.ToolTipTitle=info.HeaderVisible ? info.HeaderText ?? "" : "";
			m_Shown=control;
			m_ToolTip.Show(GetText(info), control, control.PointToClient(screenPosition));
		}

		private static string GetText(SuperTooltipInfo info)
		{
			var text=string.IsNullOrEmpty(info.FooterText) || !info.FooterVisible ? info.BodyText : info.BodyText+Environment.NewLine+info.FooterText;
			return string.IsNullOrEmpty(text) ? " " : text;
		}

		/// <summary>
		/// Gives the container control the tooltip of the item under the mouse (its super tooltip, else its Tooltip text),
		/// shown when the mouse rests there; shown in an inactive window too, as toolbars' tooltips are.
		/// </summary>
		internal static void SetItemTooltip(ref ToolTip toolTip, Control control, BaseItem item)
		{
			if(toolTip==null) toolTip=new ToolTip {ShowAlways=true};
			var info=item?.SuperTooltip?.GetSuperTooltip(item);
			toolTip.ToolTipTitle=info!=null && info.HeaderVisible ? info.HeaderText ?? "" : "";
			var text=info!=null ? GetText(info) : item?.Tooltip;
			toolTip.SetToolTip(control, string.IsNullOrEmpty(text) ? null : text);
		}

		/// <summary>
		/// Hides the shown super tooltip.
		/// </summary>
		public void HideTooltip()
		{
			if(m_ToolTip!=null && m_Shown!=null && !m_Shown.IsDisposed) m_ToolTip.Hide(m_Shown);
			m_Shown=null;
		}

		/// <summary>
		/// Measures the header text of a tooltip.
		/// </summary>
		public SizeF MeasureHeaderText(Graphics g, string text)
		{
			return MeasureText(g, text, int.MaxValue);
		}

		/// <summary>
		/// Measures the body text of a tooltip broken into lines of the width.
		/// </summary>
		public SizeF MeasureBodyText(Graphics g, string text, int width)
		{
			return MeasureText(g, text, width);
		}

		/// <summary>
		/// Measures the footer text of a tooltip.
		/// </summary>
		public SizeF MeasureFooterText(Graphics g, string text)
		{
			return MeasureText(g, text, int.MaxValue);
		}

		private static SizeF MeasureText(Graphics g, string text, int width)
		{
			if(string.IsNullOrEmpty(text)) return SizeF.Empty;
			return g!=null ? g.MeasureString(text, SystemFonts.DefaultFont, width) : TextRenderer.MeasureText(text, SystemFonts.DefaultFont);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) m_ToolTip?.Dispose();
			base.Dispose(disposing);
		}
		#endregion
	}
}
