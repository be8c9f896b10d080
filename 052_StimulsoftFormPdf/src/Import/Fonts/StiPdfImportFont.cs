/*
 * A font read from the PDF: its name, WinAnsi and Unicode encoding flags, a System.Drawing font
 * and a per-font character table. The document keeps these in Fonts.
 */
using System.Collections;
using System.Drawing;
using static Stimulsoft.Form.Pdf.Import.Utils.StiPdfImportUtils;

namespace Stimulsoft.Form.Pdf.Import.Fonts
{
    internal class StiPdfImportFont
    {
        #region inner fields (internal)
        internal string Name { get; set; }
        internal bool IsWinAnsi { get; set; }
        internal bool IsUnicode { get; set; }
        internal Font PdfFont { get; set; }
        internal Hashtable CharEncodingCollection = new Hashtable();
        #endregion inner fields (internal)
    }
}
