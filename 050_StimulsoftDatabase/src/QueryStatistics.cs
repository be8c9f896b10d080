/*
 * Collects statistics about a SELECT statement in three lists: the database objects it uses, their
 * columns, and its output columns. All three share the syntax provider set on this object, and
 * ReloadStatistics refills them from a given statement.
 */
namespace Stimulsoft.Database
{
    public class QueryStatistics : StatisticsBase
	{
		private StatisticsDatabaseObjectList fUsedDatabaseObjects;

		private StatisticsColumnList fUsedDatabaseObjectColumns;

		private StatisticsOutputColumnList fOutputColumnList;

        public StatisticsDatabaseObjectList UsedDatabaseObjects => fUsedDatabaseObjects;

        public StatisticsColumnList UsedDatabaseObjectColumns => fUsedDatabaseObjectColumns;

        public StatisticsOutputColumnList OutputColumns => fOutputColumnList;

        public QueryStatistics()
			: base(null)
		{
			// The base is constructed with a null provider, so the lists start without one until
			// SyntaxProvider is assigned.
			fUsedDatabaseObjects = new StatisticsDatabaseObjectList(SyntaxProvider);
			fUsedDatabaseObjectColumns = new StatisticsColumnList(SyntaxProvider);
			fOutputColumnList = new StatisticsOutputColumnList(SyntaxProvider);
		}

		protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			// The new provider is passed on to each list so none keeps an older one.
			base.SetSyntaxProvider(Value);
			fUsedDatabaseObjects.SyntaxProvider = SyntaxProvider;
			fUsedDatabaseObjectColumns.SyntaxProvider = SyntaxProvider;
			fOutputColumnList.SyntaxProvider = SyntaxProvider;
		}

		public void ReloadStatistics(SQLSelectStatement AQuery)
		{
			// AQuery must not be null; each list reloads from its matching collection on the
			// statement.
			fUsedDatabaseObjects.ReloadStatistics(AQuery, AQuery.UsedDatabaseObjects);
			fUsedDatabaseObjectColumns.ReloadStatistics(AQuery, AQuery.UsedDatabaseObjectColumns);
			fOutputColumnList.ReloadStatistics(AQuery);
		}
	}
}
