using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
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
		private static readonly List<WeakReference> m_Registered=new List<WeakReference>();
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
				NotifyRegistered();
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

		#region Methods
		/// <summary>
		/// Registers a control that is told when the style changes: its public method
		/// StyleManagerStyleChanged(eDotNetBarStyle) is called. The control is held weakly.
		/// </summary>
		public static void Register(Control control)
		{
			if(control==null) return;
			lock(m_Registered)
			{
				m_Registered.RemoveAll(r => !r.IsAlive);
				m_Registered.Add(new WeakReference(control));
			}
		}

		/// <summary>
		/// The style of the bars that the style of the application stands for.
		/// </summary>
		private static eDotNetBarStyle GetDotNetBarStyle(eStyle style)
		{
			switch(style)
			{
				case eStyle.Office2010Blue: return eDotNetBarStyle.Office2010;
				case eStyle.Metro: return eDotNetBarStyle.Metro;
				case eStyle.Office2016: return eDotNetBarStyle.Office2016;
				default: return eDotNetBarStyle.Office2007;
			}
		}

		private static void NotifyRegistered()
		{
			List<Control> controls;
			lock(m_Registered)
			{
				m_Registered.RemoveAll(r => !r.IsAlive);
				controls=m_Registered.Select(r => r.Target as Control).Where(c => c!=null && !c.IsDisposed).ToList();
			}
			var style=GetDotNetBarStyle(m_Style);
			foreach(var control in controls)
			{
				// The controls declare the method themselves (no base or interface holds it), so it is found by name.
				var method=control.GetType().GetMethod("StyleManagerStyleChanged", new[] {typeof(eDotNetBarStyle)});
				method?.Invoke(control, new object[] {style});
			}
		}
		#endregion
	}
}
