/*
 * Categories for grouping database connection kinds: All, Recent and Favorites first, then source
 * groups such as SQL, NoSQL, cloud services and files.
 */
namespace Stimulsoft.Report.Design
{
	public enum StiDbCategoryType
	{
		All,
		Recent,
		Favorites,
		ReportConnection,
		AppCloud,
		SQL,
		NoSQL,
		Azure,
		Google,
		OnlineServices,
		File,
		Rest,
		Objects
	}
}
