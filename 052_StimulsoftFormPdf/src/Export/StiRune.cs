/*
 * Holds a positioned piece of text with per-character widths, running sums, scales, an index
 * range, a font index and a tag state.
 */
namespace Stimulsoft.Form.Pdf.Export
{
	internal class StiRune
	{
		internal decimal X;

		internal decimal Y;

		internal decimal Height;

		internal string Text;

		internal decimal[] Widths;

		internal decimal[] SumWidths;

		internal decimal[] Scales;

		internal int IndexBegin;

		internal int IndexEnd;

		internal int FontIndex;

		internal StiHtmlTagsState State;

		internal decimal Width
		{
			get
			{
				// Difference of the running sums, e.g. SumWidths {2,5,9}, IndexBegin 1, IndexEnd 3
				// gives 9-2=7.
				return (IndexEnd > 0 ? SumWidths[IndexEnd - 1] : 0M) - (IndexBegin > 0 ? SumWidths[IndexBegin - 1] : 0M);
			}
		}

		internal StiRune Clone()
		{
			// The copy is shallow, so the arrays and State are shared with the original.
			return MemberwiseClone() as StiRune;
		}
	}
}
