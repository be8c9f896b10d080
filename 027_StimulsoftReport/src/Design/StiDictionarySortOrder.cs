/*
 * Sort order for dictionary items; Asc is 0 and so the default, while None is 2.
 */
namespace Stimulsoft.Report.Design
{
	internal enum StiDictionarySortOrder
	{
		Asc,
		Desc,
		None
	}
}
