/*
 * Whether a dictionary item is a variable or a data column; Variable is 0.
 */
namespace Stimulsoft.Report.Design
{
	public enum StiDictionaryType
	{
		Variable,
		DataColumn
	}
}
