/*
 * Statistics gathered for a select statement, sharing one syntax provider. QueryStatistics holds
 * three lists (used objects, used object columns and output columns), and ReloadStatistics refills
 * all three from the given statement. SyntaxProvider changes go through a virtual setter, so the
 * subclass can pass the provider on to its lists.
 */
namespace Stimulsoft.Database
{
	#region StatisticsBase
	public class StatisticsBase
	{
		#region Fields
		private BaseSyntaxProvider fSyntaxProvider;

		public BaseSyntaxProvider SyntaxProvider
		{
			get { return fSyntaxProvider; }
			set { SetSyntaxProvider(value); }
		}
		#endregion
		
		#region Constructor
		public StatisticsBase(BaseSyntaxProvider ASyntaxProvider)
		{
			// The field is set directly rather than through the virtual setter, so an override
			// that touches subclass fields does not run before the subclass constructor has
			// created them.
			fSyntaxProvider = ASyntaxProvider;
		}
		#endregion

		#region Methods
		protected virtual void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			fSyntaxProvider = Value;
		}
		#endregion
	}
	#endregion

	#region QueryStatistics
	public class QueryStatistics : StatisticsBase
	{		
		#region Fields
		private StatisticsDatabaseObjectList fUsedDatabaseObjects;
		private StatisticsColumnList fUsedDatabaseObjectColumns;
		private StatisticsOutputColumnList fOutputColumnList;

		public StatisticsDatabaseObjectList UsedDatabaseObjects
		{
			get { return fUsedDatabaseObjects; }
		}

		public StatisticsColumnList UsedDatabaseObjectColumns
		{
			get { return fUsedDatabaseObjectColumns; }
		}

		public StatisticsOutputColumnList OutputColumns
		{
			get { return fOutputColumnList; }
		}
		#endregion

		#region Contructor

		/// <summary>
		/// Starts with a null provider, so the three lists are created with null and get a provider
		/// only when SyntaxProvider is assigned later.
		/// </summary>
		public QueryStatistics() : base(null)
		{
			fUsedDatabaseObjects = new StatisticsDatabaseObjectList(SyntaxProvider);
			fUsedDatabaseObjectColumns = new StatisticsColumnList(SyntaxProvider);
			fOutputColumnList = new StatisticsOutputColumnList(SyntaxProvider);
		}		
		#endregion

		#region Methods

		protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			base.SetSyntaxProvider(Value);
			fUsedDatabaseObjects.SyntaxProvider = SyntaxProvider;
			fUsedDatabaseObjectColumns.SyntaxProvider = SyntaxProvider;
			fOutputColumnList.SyntaxProvider = SyntaxProvider;
		}

		public void ReloadStatistics(SQLSelectStatement AQuery)
		{
			fUsedDatabaseObjects.ReloadStatistics(AQuery, AQuery.UsedDatabaseObjects);
			fUsedDatabaseObjectColumns.ReloadStatistics(AQuery, AQuery.UsedDatabaseObjectColumns);
			fOutputColumnList.ReloadStatistics(AQuery);
		}
		#endregion
	}
	#endregion
}
