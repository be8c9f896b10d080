/*
 * Default table names given to CSV and dBase file data.
 */
namespace Stimulsoft.Base;

public static class StiFileItemTable
{
    public const string DefaultCsvTableName = "CSV-Table";
    public const string DefaultDBaseTableName = "DBase-Table";
}
