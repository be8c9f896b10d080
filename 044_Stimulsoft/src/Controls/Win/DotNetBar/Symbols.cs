using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The font that the symbols of items (ButtonItem.Symbol) are drawn with. The symbol font
	/// itself is not in the tree: the default font of the system draws them.
	/// </summary>
	public static class Symbols
	{
		private static Font m_FontAwesome=null;

		/// <summary>
		/// Gets the symbol font at its default size.
		/// </summary>
		public static Font FontAwesome
		{
			get
			{
				if(m_FontAwesome==null) m_FontAwesome=new Font(SystemFonts.DefaultFont.FontFamily, 10f);
				return m_FontAwesome;
			}
		}

		/// <summary>
		/// Returns the symbol font at the size in points.
		/// </summary>
		public static Font GetFontAwesome(float size)
		{
			return new Font(FontAwesome.FontFamily, size);
		}
	}
}
