using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar.Controls
{
	/// <summary>
	/// A combo box that can draw the names of fonts in their own font.
	/// </summary>
	[ToolboxItem(true)]
	public class ComboBoxEx: ComboBox
	{
		/// <summary>
		/// Gets or sets the style of the bars whose colors the control takes.
		/// </summary>
		public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2010;

		#region Properties
		/// <summary>
		/// Gets or sets the font families the font combo boxes list.
		/// </summary>
		public static List<FontFamily> FontFamilies { get; set; }

		/// <summary>
		/// Gets or sets the collection of the custom fonts.
		/// </summary>
		public static PrivateFontCollection FontCollection { get; set; }

		/// <summary>
		/// Gets or sets the function that finds the family of a font name and style.
		/// </summary>
		public static Func<string, FontStyle, FontFamily> FontFamilyProvider { get; set; }

		/// <summary>
		/// Gets or sets whether the items, font names, are drawn in their own fonts.
		/// </summary>
		[DefaultValue(false)]
		public bool AllowCustomFontDrawing
		{
			get {return m_AllowCustomFontDrawing;}
			set
			{
				m_AllowCustomFontDrawing=value;
				DrawMode=value ? DrawMode.OwnerDrawFixed : DrawMode.Normal;
			}
		}
		private bool m_AllowCustomFontDrawing=false;
		#endregion

		#region Methods
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if(!m_AllowCustomFontDrawing || e.Index<0)
			{
				base.OnDrawItem(e);
				return;
			}
			e.DrawBackground();
			var name=Items[e.Index]?.ToString() ?? "";
			var family=FontFamilyProvider?.Invoke(name, FontStyle.Regular);
			Font font=null;
			try
			{
				font=family!=null ? new Font(family, Font.Size) : new Font(name, Font.Size);
			}
			catch(ArgumentException)
			{
			}
			TextRenderer.DrawText(e.Graphics, name, font ?? Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
			font?.Dispose();
			e.DrawFocusRectangle();
		}
		#endregion
	}
}
