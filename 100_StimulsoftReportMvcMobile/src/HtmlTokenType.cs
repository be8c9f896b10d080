/*
 * Defines ten internal token kinds with fixed values zero through nine.
 */
namespace Stimulsoft.Report.MvcMobile
{
	internal enum HtmlTokenType
	{				
		OpeningTagStart = 0,		
		ClosingTagStart = 1,		
		TagEnd = 2,		
		EmptyTagEnd = 3,		
		EqualSign = 4,		
		Name = 5,		
		Atom = 6,		
		Text = 7,		
		Comment = 8,		
		EOF = 9,
	}
}
