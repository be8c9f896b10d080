/*
 * Per-font record: names, style flags, number, Font object, parent font number, child map, Unicode
 * use and font bytes.
 */
using System.Drawing;

namespace Stimulsoft.Form.Pdf.Export.Fonts.Structures
{
	internal struct StiPdfontInfo
	{
		internal string Name, PdfName;
		internal bool Bold, Italic;
		internal int Number;
		internal Font Font;
		internal int ParentFontNumber;
		internal byte[] ChildFontsMap;
		internal bool UseUnicode;
		public byte[] FontDataBin;
	}
}
