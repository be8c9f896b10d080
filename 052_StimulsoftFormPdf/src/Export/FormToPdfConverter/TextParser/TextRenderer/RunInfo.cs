/*
 * Describes one positioned text run: its text, position, widths, glyph indices, scale values,
 * colours, font index, link target and horizontal alignment.
 */
using System.Drawing;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.TextRenderer
{
	internal struct RunInfo
	{
		internal string Text;
		internal decimal XPos;
		internal decimal YPos;
		internal int[] Widths;
		internal int[] GlyphWidths;
		internal Color TextColor;
		internal Color BackColor;
		internal int FontIndex;
		internal int[] GlyphIndexList;
		internal decimal[] ScaleList;
		internal string Href;
        internal StiTextHorAlignment TextAlign;
	}
}
