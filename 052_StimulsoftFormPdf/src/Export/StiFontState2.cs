/*
 * Extends a font state with an outline text metric; CreateFrom copies the base metrics and font
 * name into a new instance and leaves Otm null for the caller to set.
 */
using Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.HTMLParser;
using Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.TextRenderer;

namespace Stimulsoft.Form.Pdf.Export
{
	internal class StiFontState2 : StiFontState
	{
		internal StiOutlineTextMetric Otm;

		internal static StiFontState2 CreateFrom(StiFontState state)
		{
			return new StiFontState2
			{
				Ascend = state.Ascend,
				Descend = state.Descend,
				EmValue = state.EmValue,
				FontBase = state.FontBase,
				LineHeight = state.LineHeight,
				FontName = state.FontName
			};
		}
	}
}
