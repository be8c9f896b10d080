/*
 * Kinds of symbol a completion entry can name, from keywords, variables and members to types,
 * namespaces and snippets.
 */
namespace Stimulsoft.Report.Design.Intellisense
{
	public enum StiCompletionItemKind
	{
		Keyword,
		Variable,
		SystemVariable,
		Field,
		Property,
		Method,
		Function,
		Event,
		Class,
		Struct,
		Interface,
		Enum,
		EnumMember,
		Delegate,
		Namespace,
		Snippet
	}
}
