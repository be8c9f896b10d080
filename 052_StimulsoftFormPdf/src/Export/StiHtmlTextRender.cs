/*
 * Parses a text element's HTML text with a new StiHtmlParser and hands back the resulting run list
 * and font state list through out parameters; nothing is drawn here.
 */
using Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.HTMLParser;
using Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.TextRenderer;
using Stimulsoft.Form.Pdf.Export.Text;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export
{
	internal class StiHtmlTextRender
	{
		internal static void DrawTextForOutput(StiPdfText textElement, out List<RunInfo> outRunsList, out List<StiFontState> outFontsList)
		{
			var stiHtmlParser = new StiHtmlParser();
			stiHtmlParser.Parse(textElement, textElement.HTMLText, out outRunsList, out outFontsList, 0M, null);
		}
	}
}
