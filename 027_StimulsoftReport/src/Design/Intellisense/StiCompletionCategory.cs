/*
 * Groups completion entries by their source, such as system or user variables, functions, formats
 * and data sources; None is 0.
 */
namespace Stimulsoft.Report.Design.Intellisense
{
	public enum StiCompletionCategory
	{
		None,
		SystemVariable,
		UserVariable,
		SystemFunction,
		UserFunction,
		Format,
		HtmlTag,
		Resource,
		DataSource,
		BusinessObject,
		DashboardFunction
	}
}
