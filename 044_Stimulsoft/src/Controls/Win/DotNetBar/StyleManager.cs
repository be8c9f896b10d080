using System;
using System.ComponentModel;
using Stimulsoft.Controls.Win.DotNetBar.Metro.ColorTables;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Holds the style that the bars and items of an application take when their style is
	/// StyleManagerControlled.
	/// </summary>
	[ToolboxItem(true)]
	public class StyleManager: Component
	{
		#region Fields
		private static eStyle m_Style=eStyle.Office2007Blue;
		#endregion

		#region Constructors
		public StyleManager()
		{
		}

		public StyleManager(IContainer container): this()
		{
			container?.Add(this);
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs after the style of the application has changed.
		/// </summary>
		public static event EventHandler StyleChanged;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the style of the application.
		/// </summary>
		public static eStyle Style
		{
			get {return m_Style;}
			set
			{
				if(m_Style==value) return;
				m_Style=value;
				StyleChanged?.Invoke(null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the colors from which the Metro style makes its colors.
		/// </summary>
		public static MetroColorGeneratorParameters MetroColorGeneratorParameters { get; set; }

		/// <summary>
		/// Gets or sets the style of the application through this component.
		/// </summary>
		[DefaultValue(eStyle.Office2007Blue)]
		public eStyle ManagerStyle
		{
			get {return Style;}
			set {Style=value;}
		}

		/// <summary>
		/// Gets or sets the Metro colors through this component.
		/// </summary>
		public MetroColorGeneratorParameters MetroColorParameters
		{
			get {return MetroColorGeneratorParameters;}
			set {MetroColorGeneratorParameters=value;}
		}
		#endregion
	}
}
