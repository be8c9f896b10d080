/*
 * Classes that a piece of code text can be given, from keywords, types and strings to whitespace
 * and punctuation.
 */
namespace Stimulsoft.Report.Design.Intellisense
{
	public enum StiTokenType
	{
		Keyword,
		Type,
		String,
		Comment,
		Number,
		Method,
		Identifier,
		Whitespace,
		Punctuation
	}
}
