/*
 * Languages a code editor can handle: C#, VB and JavaScript each have a plain and an Expression
 * variant, plus SQL and connection strings.
 */
namespace Stimulsoft.Report.Design.Intellisense
{
	public enum StiCodeLanguage
	{
		CSharp,
		CSharpExpression,
		VB,
		VBExpression,
		JavaScript,
		JavaScriptExpression,
		SQL,
		ConnectionString
	}
}
