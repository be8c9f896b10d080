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
			if(info==null) return;
			var control=component as Control ?? (component as BaseItem)?.ContainerControl;
			if(control==null) return;

			HideTooltip();
			if(m_ToolTip==null) m_ToolTip=new ToolTip();
			m_ToolTip.ToolTipTitle=info.HeaderText ?? "";
			m_Shown=control;
			var text=string.IsNullOrEmpty(info.FooterText) ? info.BodyText : info.BodyText+Environment.NewLine+info.FooterText;
			m_ToolTip.Show(string.IsNullOrEmpty(text) ? " " : text, control, control.PointToClient(screenPosition));
		}

		/// <summary>
		/// Hides the shown super tooltip.
		/// </summary>
		public void HideTooltip()
		{
			if(m_ToolTip!=null && m_Shown!=null && !m_Shown.IsDisposed) m_ToolTip.Hide(m_Shown);
			m_Shown=null;
		}

		public Size MeasureHeaderText(SuperTooltipInfo info, Graphics g)
		{
			return MeasureText(info?.HeaderText, g);
		}

		public Size MeasureBodyText(SuperTooltipInfo info, Graphics g)
		{
			return MeasureText(info?.BodyText, g);
		}

		public Size MeasureFooterText(SuperTooltipInfo info, Graphics g)
		{
			return MeasureText(info?.FooterText, g);
		}

		private static Size MeasureText(string text, Graphics g)
		{
			if(string.IsNullOrEmpty(text)) return Size.Empty;
			return g!=null ? TextRenderer.MeasureText(g, text, SystemFonts.DefaultFont) : TextRenderer.MeasureText(text, SystemFonts.DefaultFont);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) m_ToolTip?.Dispose();
			base.Dispose(disposing);
		}
		#endregion
	}
}
