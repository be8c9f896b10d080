using System;
using System.Drawing;
using Stimulsoft.Controls.Win.UI.ContentManager;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Sizes the tabs of a TabStrip from their text for the content layout manager.
	/// </summary>
	public class TabItemLayoutManager: IBlockLayoutManager
	{
		#region Fields
		/// <summary>
		/// Space between the text and each end of the tab, besides the padding.
		/// </summary>
		internal const int TextMargin=4;

		/// <summary>
		/// Space between the text and the close button of a tab.
		/// </summary>
		internal const int CloseButtonSpacing=3;

		private TabStrip m_TabStrip;
		private Graphics m_Graphics=null;
		private Size m_FixedTabSize=Size.Empty;
		private bool m_CloseButtonOnTabs=false;
		private Size m_CloseButtonSize=Size.Empty;
		private int m_PaddingHeight=4;
		private int m_PaddingWidth=4;
		private bool m_HorizontalText=false;
		#endregion

		#region Constructors
		public TabItemLayoutManager(TabStrip tabStrip)
		{
			m_TabStrip=tabStrip;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the graphics the text is measured with.
		/// </summary>
		public Graphics Graphics
		{
			get {return m_Graphics;}
			set {m_Graphics=value;}
		}

		/// <summary>
		/// Gets or sets a size that all tabs take; a zero width or height keeps the measured one.
		/// </summary>
		public Size FixedTabSize
		{
			get {return m_FixedTabSize;}
			set {m_FixedTabSize=value;}
		}

		/// <summary>
		/// Gets or sets whether room is made on each tab for its close button.
		/// </summary>
		public bool CloseButtonOnTabs
		{
			get {return m_CloseButtonOnTabs;}
			set {m_CloseButtonOnTabs=value;}
		}

		/// <summary>
		/// Gets or sets the size of the close button on a tab.
		/// </summary>
		public Size CloseButtonSize
		{
			get {return m_CloseButtonSize;}
			set {m_CloseButtonSize=value;}
		}

		/// <summary>
		/// Gets or sets the space added to the text height.
		/// </summary>
		public int PaddingHeight
		{
			get {return m_PaddingHeight;}
			set {m_PaddingHeight=value;}
		}

		/// <summary>
		/// Gets or sets the space added on each side of the text.
		/// </summary>
		public int PaddingWidth
		{
			get {return m_PaddingWidth;}
			set {m_PaddingWidth=value;}
		}

		/// <summary>
		/// Gets or sets whether the text stays horizontal on a strip aligned Left or Right.
		/// </summary>
		public bool HorizontalText
		{
			get {return m_HorizontalText;}
			set {m_HorizontalText=value;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Sets the size of a tab from its text, the padding and its close button.
		/// </summary>
		public void Layout(IBlock block, Size availableSize)
		{
			TabItem tab=(TabItem)block;
			Font font=m_TabStrip.GetTabFont(tab);
			string text=tab.Text.Length>0?tab.Text:" ";
			SizeF textSize=m_Graphics.MeasureString(text,font,PointF.Empty,StringFormat.GenericTypographic);

			int width=(int)Math.Ceiling(textSize.Width)+m_PaddingWidth*2+TextMargin*2;
			int height=Math.Max((int)Math.Ceiling(textSize.Height),font.Height)+m_PaddingHeight;
			if(m_CloseButtonOnTabs)
			{
				width+=m_CloseButtonSize.Width+CloseButtonSpacing;
				height=Math.Max(height,m_CloseButtonSize.Height+m_PaddingHeight);
			}
			if(m_FixedTabSize.Width>0)
				width=m_FixedTabSize.Width;
			if(m_FixedTabSize.Height>0)
				height=m_FixedTabSize.Height;

			// On a strip aligned Left or Right the text runs down the tab, so the tab is turned.
			if(m_TabStrip.IsVertical && !m_HorizontalText)
			{
				int swap=width;
				width=height;
				height=swap;
			}
			block.Bounds=new Rectangle(block.Bounds.Location,new Size(width,height));
		}
		#endregion
	}
}
