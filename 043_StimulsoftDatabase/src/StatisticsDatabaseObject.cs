/*
 * One used database object in the query statistics: its metadata object plus schema, name,
 * database and full name. Each name part is stored as the result of Clone, with empty placeholders
 * for missing parts. SetSyntaxProvider passes a new provider on to all four name parts.
 */
namespace Stimulsoft.Database
{
	#region StatisticsDatabaseObject
	public class StatisticsDatabaseObject : StatisticsBase
	{
		#region Fields	
		private AstTokenIdentifier fSchema;
		private AstTokenIdentifier fName;
		private SQLQualifiedName fDatabase;
		private SQLQualifiedName fFullName;
		private MetadataObject fMetadataObject;

		public AstTokenIdentifier Schema
		{
			get { return fSchema; }
		}

		public AstTokenIdentifier Name
		{
			get { return fName; }
		}

		public SQLQualifiedName Database
		{
			get { return fDatabase; }
		}

		public SQLQualifiedName FullName
		{
			get { return fFullName; }
		}
		
		public MetadataObject MetadataObject
		{
			get { return fMetadataObject; }
		}
		#endregion

		#region Constructor

		public StatisticsDatabaseObject(BaseSyntaxProvider ASyntaxProvider, MetadataObject AMetadataObject, AstTokenIdentifier ASchema, AstTokenIdentifier AName, SQLQualifiedName ADatabase, SQLQualifiedName AFullName) : base(ASyntaxProvider)
		{
			fMetadataObject = AMetadataObject;
			
			// A null schema, name or database becomes an empty part built on the given provider,
			// so SetSyntaxProvider can update them without null checks.
			if (ASchema != null)
				fSchema = ASchema.Clone();
			else
				fSchema = new AstTokenIdentifier(ASyntaxProvider);
			
			if (AName != null)
				fName = AName.Clone();
			else
				fName = new AstTokenIdentifier(ASyntaxProvider);

			if (ADatabase != null)
				fDatabase = ADatabase.Clone();
			else
				fDatabase = new SQLQualifiedName(ASyntaxProvider);

			// AFullName is cloned without a null check, so unlike the other parts it must be
			// supplied; when the clone is a SQLDatabaseObject, its Datasource link is cleared.
			fFullName = AFullName.Clone();
			if (fFullName is SQLDatabaseObject) ((SQLDatabaseObject)fFullName).Datasource = null;
		}
		
		#endregion

		#region Methods		
		protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			base.SetSyntaxProvider(Value);
			fSchema.SyntaxProvider = SyntaxProvider;
			fName.SyntaxProvider = SyntaxProvider;
			fDatabase.SyntaxProvider = SyntaxProvider;
			fFullName.SyntaxProvider = SyntaxProvider;
		}

		#endregion
	}
	#endregion
}
