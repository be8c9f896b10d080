using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Controls.Win.UI.ContentManager;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Represents one tab of a TabStrip.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class TabItem: Component, IBlock
	{
		#region Fields
		private string m_Text="";
		private bool m_Visible=true;
		private object m_Tag=null;
		private Rectangle m_DisplayRectangle=Rectangle.Empty;
		private TabStrip m_Parent=null;
		#endregion

		#region Constructors
		public TabItem()
		{
		}

		public TabItem(string text)
		{
			this.Text=text;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the text of the tab.
		/// </summary>
		[DefaultValue("")]
		public string Text
		{
			get {return m_Text;}
			set
			{
				m_Text=value??"";
				OnAppearanceChanged();
			}
		}

		/// <summary>
		/// Gets or sets whether the tab is shown.
		/// </summary>
		[DefaultValue(true)]
		public bool Visible
		{
			get {return m_Visible;}
			set
			{
				m_Visible=value;
				OnAppearanceChanged();
			}
		}

		/// <summary>
		/// Gets or sets data that belongs to the tab.
		/// </summary>
		[DefaultValue(null), Browsable(false)]
		public object Tag
		{
			get {return m_Tag;}
			set {m_Tag=value;}
		}

		/// <summary>
		/// Gets the strip that holds the tab.
		/// </summary>
		[Browsable(false)]
		public TabStrip Parent
		{
			get {return m_Parent;}
		}

		/// <summary>
		/// Gets whether the tab is the selected tab of its strip.
		/// </summary>
		[Browsable(false)]
		public bool IsSelected
		{
			get {return m_Parent!=null && m_Parent.SelectedTab==this;}
		}

		/// <summary>
		/// Gets the bounds of the tab inside its strip, as the last layout left them.
		/// </summary>
		[Browsable(false)]
		public Rectangle DisplayRectangle
		{
			get {return m_DisplayRectangle;}
		}

		Rectangle IBlock.Bounds
		{
			get {return m_DisplayRectangle;}
			set {m_DisplayRectangle=value;}
		}
		#endregion

		#region Methods
		internal void SetParent(TabStrip parent)
		{
			m_Parent=parent;
		}

		private void OnAppearanceChanged()
		{
			if(m_Parent!=null)
				m_Parent.NeedRecalcSize=true;
		}

		public override string ToString()
		{
			return m_Text;
		}
		#endregion
	}
}
