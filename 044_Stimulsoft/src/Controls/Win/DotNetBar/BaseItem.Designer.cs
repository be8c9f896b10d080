using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The mouse events, key tips and customizing of an item that the designer uses.
	/// </summary>
	public partial class BaseItem
	{
		#region Events
		/// <summary>
		/// Occurs when a mouse button is pressed over the item.
		/// </summary>
		public event MouseEventHandler MouseDown;

		/// <summary>
		/// Occurs when the mouse moves over the item.
		/// </summary>
		public event MouseEventHandler MouseMove;

		/// <summary>
		/// Occurs when the item is double-clicked.
		/// </summary>
		public event EventHandler DoubleClick;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the keys that choose the item from the keyboard (shown when Alt is pressed).
		/// </summary>
		[DefaultValue("")]
		public string KeyTips { get; set; } = "";

		/// <summary>
		/// Gets or sets whether the user may add the item to the quick access toolbar.
		/// </summary>
		[DefaultValue(true)]
		public bool CanCustomize { get; set; } = true;

		/// <summary>
		/// Gets or sets whether the item takes the whole width of its container.
		/// </summary>
		[DefaultValue(false)]
		public bool Stretch { get; set; }

		/// <summary>
		/// Gets or sets a name that tells the item apart from the items the user adds.
		/// </summary>
		[DefaultValue("")]
		public string SpecialName { get; set; } = "";

		/// <summary>
		/// Gets the bounds of the item in screen coordinates.
		/// </summary>
		[Browsable(false)]
		public Rectangle ScreenRectangle
		{
			get {return ContainerControl!=null ? ContainerControl.RectangleToScreen(Bounds) : Bounds;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Called by the container when the item is double-clicked.
		/// </summary>
		protected internal virtual void InternalMouseDoubleClick(MouseEventArgs e)
		{
			DoubleClick?.Invoke(this, e);
		}
		#endregion
	}
}
